/*
 * Turns the item creation wizard's masked templates into concrete preview items, builds the
 * preview grid from them, checks the grid's lookup codes and aliases for clashes, and saves the
 * ticked rows as wizard items. InitializeAsync resolves the % placeholders of the shared _oItem,
 * the optional second item and the item class with AutoCreateText. In Auto or Matrix form mode it
 * then creates the batch held in vc and calls MakeAuto or MakeMatrix, which put sequence numbers
 * or dimension codes into the lookup code with AutoFindCode and AutoCreateCode. CheckLists,
 * Select_UnSelectAllTick and SaveItemPrivew later read and rewrite that grid, so InitializeAsync
 * must first have run in one of those two modes. SaveItemPrivew inserts an item class first when a
 * dimension context is set, then one wizard item per ticked row.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.RMS.BO;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Detail controller for the item preview step. The wizard models it receives are reference
    /// objects that it rewrites in place while it resolves templates, so the caller's objects end
    /// up holding the resolved text.
    /// </summary>
    public class ItemPreviewDetailController : BaseDetailController<MaskDetailContex>, IParentGridManipulator
    {
        private readonly IDataProvider _data;

        private MaskDetailContex _context;
        /// <summary>
        /// Supplies the dimension count and the per-dimension detail lists that MakeMatrix walks.
        /// SaveItemPrivew treats a non-null value as the signal to insert an item class before the
        /// items.
        /// </summary>
        private DimensionsICWContext _DimnesionContext;
        /// <summary>
        /// The wizard item whose template fields are resolved in place. SaveItemPrivew later
        /// replaces it with the model of each row it saves.
        /// </summary>
        private ItemCreationWizardModel _oItem = null;
        /// <summary>
        /// Optional second item whose lookup code template may use %P for the main item's generated
        /// code. Its templates are resolved only in Auto mode, and only when its ParentQuantity is
        /// above zero.
        /// </summary>
        private ItemCreationWizardModel _oItem2 = null;
        /// <summary>
        /// Item class whose resolved lookup code and description fill the %P key of the item in
        /// Matrix mode. Its ID scopes the sequence lookups and the duplicate checks in MakeMatrix.
        /// </summary>
        private ICW_ItemClassModel _ItemClass = null;
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IItemCreationWizardQueries _ICWQueries;
        /// <summary>
        /// Receives the generated DataSet through PreviewItemsGrd each time the grid is rebuilt or
        /// rewritten.
        /// </summary>
        private IItemPreviewViewModel _view;
        private readonly IItemCreationWizardCommands _itemCommands;
        private readonly IItemsManager _itemsManager;
        protected DataSet _dataSet = null;
        /// <summary>
        /// Recreated on every InitializeAsync call around the current item. MakeAuto, MakeMatrix,
        /// CheckItemDimensions and CheckLists all call through it for number lookups, code sizing,
        /// parameter formatting and database code checks.
        /// </summary>
        private ItemsCreationWizardControllerBase oICWBase = null;
        /// <summary>
        /// Assigned by InitializeAsync only in Auto and Matrix mode and left null in Single mode.
        /// Select_UnSelectAllTick, CheckLists and SaveItemPrivew read it, so they need one of those
        /// two modes to have run first.
        /// </summary>
        private ItemsCreationWizardControllerBase.crItemBatch vc = null;
        /// <summary>
        /// Built in the constructor from the wizard queries. InitializeAsync reads its
        /// CalcSeqNoInMatrix flag to choose how MakeMatrix numbers the codes.
        /// </summary>
        public ICW_ConfigController ICW_Config = null;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        public enum Product
        {
            /// <summary>
            /// SO
            /// </summary>
            SO,
            /// <summary>
            /// HQ
            /// </summary>
            HQ,
            /// <summary>
            /// DP
            /// </summary>
            DP
        }

        public const string scExec = "Exec ";
        public const string scCS = ", ";
        public const string scSQ = "'";
        public const string scUN = "N";
        public const string scNULL = null;
        public const int scEmpty = 0;
        public const string scGET_SHAPE1 = "SHAPE  {";
        public const string scGET_SHAPE2 = @"} APPEND ({";
        public const string scGET_SHAPE3 = @"} AS ";
        public const string scGET_SHAPE4 = @")";

        private int ItemLookupCodeLength;
        private int ItemLookupCodeMode;

        /// <summary>
        /// Stores the services. The CurrentICW given here is replaced by the one passed to
        /// InitializeAsync, which also sets the view, the context and the dimension state that the
        /// other methods need.
        /// </summary>
        public ItemPreviewDetailController(IMiscellaneousQueries miscQueries, IDataProvider data,
                              ItemCreationWizardModel CurrentICW, IItemCreationWizardQueries ICWQueries,
                              IItemCreationWizardCommands itemCommands,
                              IItemsManager itemsManager,
                                ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _miscQueries = miscQueries;
            _oItem = CurrentICW;
            _ICWQueries = ICWQueries;
            _itemCommands = itemCommands;
            _itemsManager = itemsManager;
            _syncGuidGenerator = syncGuidGenerator;
            ICW_Config = new ICW_ConfigController(_ICWQueries);
        }

        /// <summary>
        /// Resolves the templates for the current form mode and, in Auto and Matrix mode, fills the
        /// view's preview grid. Single mode only shortens fields to their maximum lengths and does
        /// not set PreviewItemsGrd. A placeholder is % followed by a key, optionally followed by
        /// {width}. Each step passes AutoCreateText only the keys valid for that field, and later
        /// fields may use values resolved by earlier ones, so the order of steps matters.
        /// </summary>
        public async Task InitializeAsync(IItemPreviewViewModel view, MaskDetailContex context,
                                        ItemCreationWizardModel CurrentICW, ItemCreationWizardModel CurrentICW2,
                                        ICW_ItemClassModel ItemClass, DimensionsICWContext DimnesionContext)
        {
            try
            {
                _view = view;
                _context = context;
                _oItem = CurrentICW;
                _oItem2 = CurrentICW2;
                _DimnesionContext = DimnesionContext;
                _ItemClass = ItemClass;
                SetContext(context);
                oICWBase = new ItemsCreationWizardControllerBase(CurrentICW, _data, _ICWQueries, _itemsManager, _itemCommands, _syncGuidGenerator);
                // Placeholder table in which each entry pairs a key with its replacement. Auto and
                // Matrix mode replace this default before any use, and Single mode never reads it.
                object[][] sArray = { new object[] { "", "" } };
                // Single mode keeps the user's text and only cuts each field to its maximum
                // length: 30 for the description and sub-descriptions, 20 for the bin location,
                // and 25 for the lookup code and the alias.
                if (_oItem.FormModeID == (Int32)MELDADEX.Central.Models.ICW.FormModeEnum.Single)
                {
                    if (_oItem.SubDescription1.Length > 30)
                    {
                        _oItem.SubDescription1 = _oItem.SubDescription1.Substring(0, 30);
                    }
                    if (_oItem.SubDescription2.Length > 30)
                    {
                        _oItem.SubDescription2 = _oItem.SubDescription2.Substring(0, 30);
                    }
                    if (_oItem.SubDescription3.Length > 30)
                    {
                        _oItem.SubDescription3 = _oItem.SubDescription3.Substring(0, 30);
                    }
                    if (_oItem.BinLocation.Length > 20)
                    {
                        _oItem.BinLocation = _oItem.BinLocation.Substring(0, 20);
                    }
                    if (_oItem.ItemLookupCode.Length > 25)
                    {
                        _oItem.ItemLookupCode = _oItem.ItemLookupCode.Substring(0, 25);
                    }
                    if (_oItem.Alias.Length > 25)
                    {
                        _oItem.Alias = _oItem.Alias.Substring(0, 25);
                    }
                    if (_oItem.Description.Length > 30)
                    {
                        _oItem.Description = _oItem.Description.Substring(0, 30);
                    }
                }
                else if (_oItem.FormModeID == (Int32)MELDADEX.Central.Models.ICW.FormModeEnum.Auto)
                {
                    // Sub-descriptions may refer only to the five user fields, keys U1 to U5. Keys
                    // are matched case-sensitively and tried in table order.
                    sArray = new object[][] { new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 }, new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 } };
                    _oItem.SubDescription1 = AutoCreateText(_oItem.SubDescription1, sArray);
                    if (_oItem.SubDescription1.Length > 30)
                    {
                        _oItem.SubDescription1 = _oItem.SubDescription1.Substring(0, 30);
                    }
                    _oItem.SubDescription2 = AutoCreateText(_oItem.SubDescription2, sArray);
                    if (_oItem.SubDescription2.Length > 30)
                    {
                        _oItem.SubDescription2 = _oItem.SubDescription2.Substring(0, 30);
                    }
                    _oItem.SubDescription3 = AutoCreateText(_oItem.SubDescription3, sArray);
                    if (_oItem.SubDescription3.Length > 30)
                    {
                        _oItem.SubDescription3 = _oItem.SubDescription3.Substring(0, 30);
                    }

                    // Codes, not names, are looked up for the supplier, department and category. A
                    // missing row yields empty text, so a %V, %D or %C placeholder then disappears
                    // from the result.
                    string sSupplierCode = await GetSupplierCode(_oItem.SupplierID);
                    // The value the item stores under DepartmentCode is what is passed here as the
                    // ID to look up.
                    string sDepartmentCode = await GetDepartmentCode(_oItem.DepartmentCode);
                    string sCategoryCode = await GetCategoryCode(_oItem.CategoryID);

                    // The bin location adds the department (D), category (C) and supplier (V)
                    // codes to the user fields, and its result is capped at 20 characters.
                    sArray = new object[][] { new object[] { "D", sDepartmentCode }, new object[] { "C", sCategoryCode }, new object[] { "V", sSupplierCode }, new object[] { "U1", _oItem.UserField1 }, 
                                                             new object[] { "U2", _oItem.UserField2 }, new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 } };

                    _oItem.BinLocation = AutoCreateText(_oItem.BinLocation, sArray);
                    if (_oItem.BinLocation.Length > 20)
                    {
                        _oItem.BinLocation = _oItem.BinLocation.Substring(0, 20);
                    } // if

                    // The lookup code table adds the store (S) and the bin location resolved just
                    // above (B). The code is not capped here, because MakeAuto rebuilds it and
                    // passes it through CheckCodeSize.
                    sArray = new object[][] { new object[] { "D", sDepartmentCode }, new object[] { "C", sCategoryCode }, 
                                              new object[] { "V", sSupplierCode }, new object[] { "S", _oItem.StoreID }, new object[] { "B", _oItem.BinLocation }, 
                                              new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 },
                                              new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 } };
                    _oItem.ItemLookupCode = AutoCreateText(_oItem.ItemLookupCode, sArray);

                    // Description keys: uppercase D, C and V give codes, lowercase d, c and v give
                    // names, 1 to 3 are the sub-descriptions already resolved, and W is the weight
                    // as text. Example: with category code SH and category name Shirts, the mask
                    // "%c %C" gives "Shirts SH".
                    sArray = new object[][] { new object[] { "D", sDepartmentCode }, new object[] { "C", sCategoryCode }, new object[] { "V", sSupplierCode }, 
                                              new object[] { "d", _oItem.DepartmentName }, new object[] { "c", _oItem.CategoryName }, new object[] { "v", _oItem.SupplierName },
                                              new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 },
                                              new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 },
                                              new object[] { "1", _oItem.SubDescription1 }, new object[] { "2", _oItem.SubDescription2 },
                                              new object[] { "3", _oItem.SubDescription3 }, new object[] { "W", Convert.ToString(_oItem.Weight) }, new object[] { "B", _oItem.BinLocation }, new object[] { "S", _oItem.StoreID } };
                    _oItem.Description = AutoCreateText(_oItem.Description, sArray);

                    // Expanded values can make the description longer than its template, so the
                    // cap is applied after expansion.
                    if (_oItem.Description.Length > 30)
                    {
                        _oItem.Description = _oItem.Description.Substring(0, 30);
                    }
                    // The extended description uses the same keys as the description but keeps its
                    // full length in Auto mode.
                    _oItem.ExtendedDescription = AutoCreateText(_oItem.ExtendedDescription, sArray);

                    // The second item is prepared only when it exists with a positive parent
                    // quantity. MakeAuto still uses the lookup code of any non-null second item as
                    // a template.
                    if (_oItem2 != null && _oItem2.ParentQuantity > 0)
                    {
                        // Department, category, store and bin placeholders in the second item's
                        // lookup code are blanked, and the user fields are filled.
                        sArray = new object[][] { new object[] { "D", "" }, new object[] { "C", "" }, new object[] { "S", "" }, new object[] { "B", "" } ,
                                                  new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 }, new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 }};

                        // %P and %N survive this pass because the table has no P or N key.
                        // MakeAuto fills %P later with each generated main code.
                        _oItem2.ItemLookupCode = AutoCreateText(_oItem2.ItemLookupCode, sArray);

                        // In the second item's description, %P is the main item's resolved
                        // description and %Q is the parent quantity as text.
                        sArray = new object[][] { new object[] { "D",sDepartmentCode }, new object[] { "C", sCategoryCode }, new object[] { "V", sSupplierCode },
                                                  new object[] { "d", _oItem.DepartmentName }, new object[] { "c", _oItem.CategoryName }, new object[] { "v", _oItem.SupplierName },
                                                  new object[] { "S", _oItem.StoreID }, new object[] { "P", _oItem.Description }, new object[] { "Q", Convert.ToString(_oItem2.ParentQuantity) }, new object[] { "W", Convert.ToString(_oItem.Weight) }, new object[] { "B", _oItem.BinLocation },
                        new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 },
                        new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 },
                                                  new object[] { "1", _oItem.SubDescription1 }, new object[] { "2", _oItem.SubDescription2 },
                                                  new object[] { "3", _oItem.SubDescription3 } };
                        _oItem2.Description = AutoCreateText(_oItem2.Description, sArray);

                        if (_oItem2.Description.Length > 30)
                        {
                            _oItem2.Description = _oItem2.Description.Substring(0, 30);
                        }
                        // The remaining text fields of the second item are copied from the main
                        // item after the main item has been resolved.
                        _oItem2.ExtendedDescription = _oItem.ExtendedDescription;
                        _oItem2.BinLocation = _oItem.BinLocation;
                        _oItem2.SubDescription1 = _oItem.SubDescription1;
                        _oItem2.SubDescription2 = _oItem.SubDescription2;
                        _oItem2.SubDescription3 = _oItem.SubDescription3;
                    }
                    // The batch must exist before MakeAuto runs, because MakeAuto passes every
                    // generated item to it.
                    vc = new ItemsCreationWizardControllerBase.crItemBatch(_oItem);
                    // _oItem.Quantity sets how many codes MakeAuto generates.
                    await MakeAuto(_oItem, _oItem2, _oItem.Quantity);
                    _view.PreviewItemsGrd = vc.getDataset();
                }
                else if (_oItem.FormModeID == (Int32)MELDADEX.Central.Models.ICW.FormModeEnum.Matrix)
                {
                    // Matrix mode resolves the shared fields once here. The dimension keys (T, t,
                    // A, X, M1 to M3) and the numbering keys (K, M, N) are left in place for
                    // MakeMatrix, which fills them for each combination.
                    string sSupplierCode = await GetSupplierCode(_oItem.SupplierID);
                    string sDepartmentCode = await GetDepartmentCode(_oItem.DepartmentCode);
                    string sCategoryCode = await GetCategoryCode(_oItem.CategoryID);
                    // Sub-descriptions are not cut to 30 here, because MakeMatrix expands them
                    // again for each combination and cuts them then.
                    sArray = new object[][] { new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 }, new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 } };
                    _oItem.SubDescription1 = AutoCreateText(_oItem.SubDescription1, sArray);
                    _oItem.SubDescription2 = AutoCreateText(_oItem.SubDescription2, sArray);
                    _oItem.SubDescription3 = AutoCreateText(_oItem.SubDescription3, sArray);
                    sArray = new object[][] { new object[] { "D", sDepartmentCode }, new object[] { "C", sCategoryCode }, new object[] { "V", sSupplierCode }, new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 }, new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 } };
                    // Uses the same bin-location keys and the same 20-character cap as Auto mode.
                    _oItem.BinLocation = AutoCreateText(_oItem.BinLocation, sArray);
                    if (_oItem.BinLocation.Length > 20)
                    {
                        _oItem.BinLocation = _oItem.BinLocation.Substring(0, 20);
                    } // if
                    // The item class's code and description are resolved with the same keys as the
                    // item, without %P, and then cut to 25 and 30 characters.
                    if (_ItemClass != null)
                    {
                        sArray = new object[][] { new object[] { "D", sDepartmentCode }, new object[] { "C", sCategoryCode }, new object[] { "V", sSupplierCode }, new object[] { "S", _oItem.StoreID }, new object[] { "B", _oItem.BinLocation }, new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 }, new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 } };
                        _ItemClass.ItemLookupCode = AutoCreateText(_ItemClass.ItemLookupCode, sArray);
                        if (_ItemClass.ItemLookupCode.Length > 25)
                        {
                            _ItemClass.ItemLookupCode = _ItemClass.ItemLookupCode.Substring(0, 25);
                        }
                        sArray = new object[][] { new object[] { "D", sDepartmentCode }, new object[] { "C", sCategoryCode }, new object[] { "V", sSupplierCode }, new object[] { "d", _oItem.DepartmentName }, new object[] { "c", _oItem.CategoryName }, new object[] { "v", _oItem.SupplierName }, new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 }, new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 }, new object[] { "W", Convert.ToString(_oItem.Weight) }, new object[] { "B", _oItem.BinLocation }, new object[] { "S", _oItem.StoreID } };
                        _ItemClass.Description = AutoCreateText(_ItemClass.Description, sArray);
                        if (_ItemClass.Description.Length > 30)
                        {
                            _ItemClass.Description = _ItemClass.Description.Substring(0, 30);
                        }

                    }
                    // %P in the item's lookup code takes the item class's resolved lookup code, so
                    // the class block above must run first.
                    sArray = new object[][] { new object[] { "D", sDepartmentCode }, new object[] { "C", sCategoryCode }, new object[] { "V", sSupplierCode }, new object[] { "S", _oItem.StoreID }, new object[] { "B", _oItem.BinLocation }, new object[] { "P", _ItemClass.ItemLookupCode }, new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 }, new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 } };
                    _oItem.ItemLookupCode = AutoCreateText(_oItem.ItemLookupCode, sArray);
                    // %P in the item's description is the class's resolved description.
                    sArray = new object[][] { new object[] { "D", sDepartmentCode }, new object[] { "C", sCategoryCode }, new object[] { "V", sSupplierCode }, new object[] { "d", _oItem.DepartmentName }, new object[] { "c", _oItem.CategoryName }, new object[] { "v", _oItem.SupplierName }, new object[] { "U1", _oItem.UserField1 }, new object[] { "U2", _oItem.UserField2 }, new object[] { "U3", _oItem.UserField3 }, new object[] { "U4", _oItem.UserField4 }, new object[] { "U5", _oItem.UserField5 },
                        new object[] { "1", _oItem.SubDescription1 }, new object[] { "2", _oItem.SubDescription2 }, new object[] { "3", _oItem.SubDescription3 }, new object[] { "W", Convert.ToString(_oItem.Weight) }, new object[] { "B", _oItem.BinLocation }, new object[] { "S", _oItem.StoreID }, new object[] { "P", _ItemClass.Description } };
                    _oItem.Description = AutoCreateText(_oItem.Description, sArray);
                    if (_oItem.Description.Length > 30)
                    {
                        _oItem.Description = _oItem.Description.Substring(0, 30);
                    }
                    // The extended description is expanded here with the shared keys and again for
                    // each combination in MakeMatrix, which also cuts it to 30.
                    _oItem.ExtendedDescription = AutoCreateText(_oItem.ExtendedDescription, sArray);
                    vc = new ItemsCreationWizardControllerBase.crItemBatch(_oItem);
                    // CalcSeqNoInMatrix chooses between sequence numbers for each level and a
                    // single running counter in MakeMatrix.
                    await MakeMatrix(_oItem, _ItemClass, ICW_Config.CalcSeqNoInMatrix);
                    _view.PreviewItemsGrd = vc.getDataset();
                }
            } // try
            catch (Exception exc)
            {
                // Rethrows the caught exception with its original stack trace.
                throw;
            } // catch
        }

        /// <summary>
        /// Generates Quantity lookup codes from oItem's template and passes each finished item to
        /// vc.UpdateObjToGrid, together with the second item when its code differs. The number goes
        /// where the template's first %N was. When there is no %N and Quantity is not 1, the number
        /// is appended with width 5. Example: template SHIRT%N{3}, Quantity 2 and
        /// oICWBase.GetLastLookupCodeNo returning 7 give SHIRT008 and SHIRT009. A Quantity below 1
        /// produces nothing, and a fraction rounds down, so 2.5 gives two items.
        /// </summary>
        public async Task MakeAuto(ItemCreationWizardModel oItem, ItemCreationWizardModel oItem2, double Quantity)
        {
            string mItemLookupCode = "";
            string mItemLookupCode2 = "";
            string ILCFieldType = "";
            long ILCFieldPos = 0;
            long ILCFieldPosNext = 0;
            long ILCFieldSize = 0;
            int i;
            double ILCLastNo = 0;
            // Working copy of the template. AutoFindCode strips the number token out of it.
            mItemLookupCode = oItem.ItemLookupCode;
            object[][] sArray = { new object[] { "N", 5 } };
            // Removes the first %N token, with any {width}, from the working template and records
            // its 1-based position and width. SetDefault is true for any Quantity other than 1, so
            // several items always get a number even without %N, while a single item gets one only
            // if the template asks for it.
            ILCFieldType = AutoFindCode(ref mItemLookupCode, sArray, ref ILCFieldPos, ref ILCFieldSize, Quantity != 1);
            if (ILCFieldType == "N")
            {
                // The text before the token is the prefix passed to oICWBase.GetLastLookupCodeNo
                // with class ID 0. Its result is the starting point, and each item adds one to it
                // before use.
                ILCLastNo = await oICWBase.GetLastLookupCodeNo(mItemLookupCode.Substring(0, (int)ILCFieldPos - 1), ILCFieldSize, 0);
            }
            else
            {
                ILCLastNo = 0;
            }
            // The second item's template is read once, before the loop overwrites its
            // ItemLookupCode.
            if (oItem2 != null)
            {
                mItemLookupCode2 = oItem2.ItemLookupCode;
            }
            // Given the choices above, this holds for every Quantity: either a number field exists
            // or exactly one item is wanted.
            if (ILCFieldType == "N" | Quantity == 1)
            {
                for (i = 1; i <= Quantity; i++)
                {
                    ILCLastNo++;
                    // Any further %N tokens left in the template are replaced by nothing, so only
                    // the first one receives the number.
                    sArray = new object[][] { new object[] { "N", "" } };
                    if (ILCFieldType == "N")
                    {
                        // AutoCreateCode inserts the counter at the token's position and pads it
                        // with zeros to the field width.
                        oItem.ItemLookupCode = AutoCreateText(AutoCreateCode(mItemLookupCode, ILCLastNo, ILCFieldPos, (int)ILCFieldSize, ref ILCFieldPosNext), sArray);
                    }
                    else
                    {
                        // Without a number field, the code is the template itself with any %N text
                        // removed.
                        oItem.ItemLookupCode = AutoCreateText(mItemLookupCode, sArray);
                    }
                    if (oItem2 != null)
                    {
                        // %P in the second item's template becomes the main item's code for this
                        // iteration. It is resolved from the template captured before the loop
                        // every time.
                        sArray = new object[][] { new object[] { "P", oItem.ItemLookupCode }, new object[] { "N", "" } };
                        oItem2.ItemLookupCode = oICWBase.CheckCodeSize(AutoCreateText(mItemLookupCode2, sArray));
                    }
                    // The main code goes through CheckCodeSize only after the second item has used
                    // it for %P.
                    oItem.ItemLookupCode = oICWBase.CheckCodeSize(oItem.ItemLookupCode);
                    // The same oItem object is passed on every iteration, with its fields set for
                    // this code.
                    vc.UpdateObjToGrid(true, oItem);
                    if (oItem2 != null)
                    {
                        // A second item whose code ends up identical to the main code is not
                        // passed to the grid.
                        if (oItem2.ItemLookupCode != oItem.ItemLookupCode)
                        {
                            vc.UpdateObjToGrid(true, oItem2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expands oItem's templates into one preview item per combination of dimension details,
        /// nesting up to three loops over DimensionsDetailsList. Each level inserts its part into
        /// the lookup code by field type: K puts the level's sequence number at the token, M
        /// inserts the detail's Code at the token, C replaces %M1, %M2 or %M3 with the Code, and N
        /// leaves the code unchanged. Combinations rejected by CheckMatrixOK, because they repeat
        /// or are already stored for the class, produce no item.
        /// </summary>
        public async Task MakeMatrix(ItemCreationWizardModel oItem, ICW_ItemClassModel oMatrix, bool bCalcSeqNoInMatrix)
        {
            // Overwritten with DimensionsDetailsList before use. Index 2 is read only when
            // Dimensions is above 2, so the list array then needs a third entry.
            List<ICW_DimDetailModel>[] oFields = new List<ICW_DimDetailModel>[2];
            Dictionary<string, string> oDimList = new Dictionary<string, string>();
            // Working code for each level: index 0 is the template, and index n is the code after
            // level n's dimension part has been inserted.
            string[] mItemLookupCode = new string[4];
            long[] ILCFieldPos = new long[4];
            long[] ILCFieldSize = new long[4];
            // Set when a level's loop produced at least one accepted combination. The level's
            // sequence number advances only then.
            bool[] ILCFieldIncrNo = new bool[3];
            double[] ILCFieldLastNo = new double[4];
            string[] ILCFieldType = new string[3];
            long[] ILCFieldCount = new long[3];
            object[][] sArray = { new object[] { "", "" } };
            long ILCFieldNU = 0;
            mItemLookupCode[0] = oItem.ItemLookupCode;
            // The templates are kept in locals because oItem's own fields are overwritten for
            // every combination.
            string mDescription = oItem.Description;
            string mExtendedDescription = oItem.ExtendedDescription;
            string mSubDescription1 = oItem.SubDescription1;
            string mSubDescription2 = oItem.SubDescription2;
            string mSubDescription3 = oItem.SubDescription3;
            // Running count of accepted combinations. It fills the %N field when CalcSeqNoInMatrix
            // is false.
            double ILCCounter = 0;
            // Sequence mode: level 0 is set up from the first K, M or N token in the template.
            if (bCalcSeqNoInMatrix)
            {
                sArray = new object[][] { new object[] { "K", "M" } };
                if (LastSeqNumber(mItemLookupCode[0], "N", sArray)) // a useless condition
                {
                    ILCFieldType[0] = "N";
                    ILCFieldPos[0] = 0;
                    ILCFieldSize[0] = 0;
                }
                else
                {
                    // Reached for every template, since LastSeqNumber returns false. The widths
                    // default to 2 for K, 0 for M and 5 for N unless the token carries {width}.
                    // With SetDefault true, a template with none of these tokens gets a K field
                    // appended at its end.
                    sArray = new object[][] { new object[] { "K", 2 }, new object[] { "M", 0 }, new object[] { "N", 5 } };
                    ILCFieldType[0] = AutoFindCode(ref mItemLookupCode[0], sArray, ref ILCFieldPos[0], ref ILCFieldSize[0], true);
                    if (ILCFieldType[0] == "N")
                    {
                        // With a saved class, numbering first continues from the class's own
                        // codes. When that yields 0, the number is one more than the result for
                        // class ID 0.
                        if (oMatrix.ID != 0)
                        {
                            ILCFieldLastNo[0] = await oICWBase.GetLastLookupCodeNo(mItemLookupCode[0].Substring(0, (int)ILCFieldPos[0] - 1), ILCFieldSize[0], oMatrix.ID);
                        }
                        else
                        {
                            ILCFieldLastNo[0] = 0;
                        }
                        if (ILCFieldLastNo[0] == 0)
                        {
                            ILCFieldLastNo[0] = await oICWBase.GetLastLookupCodeNo(mItemLookupCode[0].Substring(0, (int)ILCFieldPos[0] - 1), ILCFieldSize[0], 0) + 1;
                        }
                        // The number goes into the level-0 template at the token's position.
                        mItemLookupCode[0] = AutoCreateCode(mItemLookupCode[0], ILCFieldLastNo[0], ILCFieldPos[0], (int)ILCFieldSize[0], ref ILCFieldNU);
                        // Further N tokens are stripped in turn until the earliest remaining token
                        // is K or M. If no token is left, a K field is appended, so level 0 always
                        // leaves this loop as K or M.
                        while (ILCFieldType[0] == "N")
                        {
                            ILCFieldType[0] = AutoFindCode(ref mItemLookupCode[0], sArray, ref ILCFieldPos[0], ref ILCFieldSize[0], true);
                            if (ILCFieldType[0] == "N")
                            {
                                // An empty value with width 0 inserts nothing, so this only drops
                                // the token that AutoFindCode removed.
                                mItemLookupCode[0] = (AutoCreateCode(mItemLookupCode[0], "", ILCFieldPos[0], 0, ref ILCFieldNU));
                            }
                        }
                    }
                }
            }
            else
            {
                // Counter mode: level 0 substitutes %M1, and the single %N field is numbered from
                // ILCCounter.
                ILCFieldType[0] = "C";
                if (oMatrix.ID != 0)
                {
                    sArray = new object[][] { new object[] { "N", 5 } };
                    // The counter starts after the class's existing number only when %N is the
                    // template's first placeholder. Otherwise it starts at 0, and the first item
                    // gets 1.
                    if (FirstSeqNumber(mItemLookupCode[0], sArray, ref ILCFieldPos[0], ref ILCFieldSize[0]))
                    {
                        ILCCounter = await oICWBase.GetLastLookupCodeNo(mItemLookupCode[0].Substring(0, (int)ILCFieldPos[0] - 1), ILCFieldSize[0], oMatrix.ID);
                    }
                }
            }
            oFields = _DimnesionContext.DimensionsDetailsList;
            // Nothing is generated when there are no dimensions or the first dimension has no
            // details.
            if (ILCFieldType[0] != "" && _DimnesionContext.Dimensions > 0 && oFields[0].Count > 0)
            {
                ICW_DimDetailModel[] oField0 = new ICW_DimDetailModel[oFields[0].Count];
                // A K level starts one above the number for the text before its token with class
                // ID 0. Other types start at 0.
                if (ILCFieldType[0] == "K")
                {
                    ILCFieldLastNo[0] = await oICWBase.GetLastLookupCodeNo(mItemLookupCode[0].Substring(0, (int)ILCFieldPos[0] - 1), ILCFieldSize[0], 0) + 1;
                }
                else
                {
                    ILCFieldLastNo[0] = 0;
                }
                // The details are read by index from this array inside the nested loops.
                oFields[0].CopyTo(oField0);
                for (int iofields0cnt = 0; iofields0cnt < oFields[0].Count; iofields0cnt++)
                {
                    long ILCFieldPosNext = 0;
                    // The count is 1, so the inner loop runs once per detail.
                    ILCFieldCount[0] = 1;

                  for (long ILCFieldIndex1 = 1; ILCFieldIndex1 <= ILCFieldCount[0]; ILCFieldIndex1++)
                    {
                        // Builds the level-1 code. Example: with K, width 2, position 3 and number
                        // 4, the template AB-X (from AB%K-X) becomes AB04-X.
                        switch (ILCFieldType[0])
                        {
                            case "K":
                                mItemLookupCode[1] = AutoCreateCode(mItemLookupCode[0], ILCFieldLastNo[0], ILCFieldPos[0], (int)ILCFieldSize[0], ref ILCFieldPosNext);
                                break;
                            case "M":
                                // The detail's Code is cut to the width, or padded with zeros when
                                // it is a shorter number. With width 0 it goes in unchanged.
                                mItemLookupCode[1] = AutoCreateCode(mItemLookupCode[0], oField0[iofields0cnt].Code, ILCFieldPos[0], (int)ILCFieldSize[0], ref ILCFieldPosNext);
                                break;
                            case "C":
                                // Counter mode substitutes %M1 wherever it appears in the
                                // template.
                                sArray = new object[][] { new object[] { "M1", oField0[iofields0cnt].Code } };
                                mItemLookupCode[1] = AutoCreateText(mItemLookupCode[0], sArray);
                                break;
                            case "N":
                                // An N level leaves the code as it is.
                                mItemLookupCode[1] = mItemLookupCode[0];
                                break;
                        }
                        // Second dimension, used only if it is configured and non-empty. Otherwise
                        // the one-dimension branch below makes the item from this level alone.
                        if (_DimnesionContext.Dimensions > 1 && oFields[1].Count > 0)
                        {
                            // In sequence mode, level 1 looks for its own token in the code built
                            // so far. In counter mode it is C and substitutes %M2.
                            if (bCalcSeqNoInMatrix)
                            {
                                sArray = new object[][] { new object[] { "K", "M" } };
                                if (LastSeqNumber(mItemLookupCode[1], "N", sArray)) // a useless condition
                                {
                                    ILCFieldType[1] = "";
                                }
                                else
                                {
                                    sArray = new object[][] { new object[] { "K", 2 }, new object[] { "M", 0 }, new object[] { "N", 5 } };
                                    // Finds the next token in the level-1 code without a default,
                                    // so a code with no further token leaves the type empty.
                                    ILCFieldType[1] = AutoFindCode(ref mItemLookupCode[1], sArray, ref ILCFieldPos[1], ref ILCFieldSize[1], false);
                                    if (ILCFieldType[1] == "N")
                                    {
                                        if (oMatrix.ID != 0)
                                        {
                                            // Same numbering rule as level 0: scoped to the class
                                            // first, otherwise one above the class-0 result.
                                            ILCFieldLastNo[1] = await oICWBase.GetLastLookupCodeNo(mItemLookupCode[1].Substring(0, (int)ILCFieldPos[1] - 1), ILCFieldSize[1], oMatrix.ID);
                                        }
                                        else
                                        {
                                            ILCFieldLastNo[1] = 0;
                                        }
                                        if (ILCFieldLastNo[1] == 0)
                                        {
                                            ILCFieldLastNo[1] = await oICWBase.GetLastLookupCodeNo(mItemLookupCode[1].Substring(0, (int)ILCFieldPos[1] - 1), ILCFieldSize[1], 0) + 1;
                                        }
                                        mItemLookupCode[1] = AutoCreateCode(mItemLookupCode[1], ILCFieldLastNo[1], ILCFieldPos[1], (int)ILCFieldSize[1], ref ILCFieldPosNext);
                                        // Further N tokens are dropped as at level 0, but without
                                        // a default the type can end up empty.
                                        while (ILCFieldType[1] == "N")
                                        {
                                            ILCFieldType[1] = AutoFindCode(ref mItemLookupCode[1], sArray, ref ILCFieldPos[1], ref ILCFieldSize[1], false);
                                            if (ILCFieldType[1] == "N")
                                            {
                                                mItemLookupCode[1] = (AutoCreateCode(mItemLookupCode[1], "", ILCFieldPos[1], 0, ref ILCFieldPosNext));
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ILCFieldType[1] = "C";
                            }
                            // A level without a token of its own reuses level 0's type and width
                            // and inserts right after level 0's value, at ILCFieldPosNext.
                            // Example: in AB04-X the K value ends at position 5, so a level-1
                            // number of 1 gives AB0401-X.
                            if (ILCFieldType[1] == "")
                            {
                                ILCFieldPos[1] = ILCFieldPosNext;
                                ILCFieldSize[1] = ILCFieldSize[0];
                                ILCFieldType[1] = ILCFieldType[0];
                            }
                            // Recomputed inside the level-0 loop, so level 1's numbering restarts
                            // for each level-0 detail.
                            if (ILCFieldType[1] == "K")
                            {
                                ILCFieldLastNo[1] = await oICWBase.GetLastLookupCodeNo(mItemLookupCode[1].Substring(0, (int)ILCFieldPos[1] - 1), ILCFieldSize[1], 0) + 1;
                            }
                            else
                            {
                                ILCFieldLastNo[1] = 0;
                            }
                            ICW_DimDetailModel[] oField1 = new ICW_DimDetailModel[oFields[1].Count];
                            oFields[1].CopyTo(oField1);
                            for (int iofields1cnt = 0; iofields1cnt < oFields[1].Count; iofields1cnt++)
                            {
                                ILCFieldCount[1] = 1;
                                
                                    for (long ILCFieldIndex2 = 1; ILCFieldIndex2 <= ILCFieldCount[1]; ILCFieldIndex2++)
                                {
                                    // Builds the level-2 code from the level-1 code with the same
                                    // four rules. Counter mode substitutes %M2.
                                    switch (ILCFieldType[1])
                                        {
                                            case "K":
                                                mItemLookupCode[2] = AutoCreateCode(mItemLookupCode[1], ILCFieldLastNo[1], ILCFieldPos[1], (int)ILCFieldSize[1], ref ILCFieldPosNext);
                                                break;
                                            case "M":
                                                mItemLookupCode[2] = AutoCreateCode(mItemLookupCode[1], oField1[iofields1cnt].Code, ILCFieldPos[1], (int)ILCFieldSize[1], ref ILCFieldPosNext);
                                                break;
                                            case "C":
                                                sArray = new object[][] { new object[] { "M2", oField1[iofields1cnt].Code } };
                                                mItemLookupCode[2] = AutoCreateText(mItemLookupCode[1], sArray);
                                                break;
                                            case "N":
                                                mItemLookupCode[2] = mItemLookupCode[1];
                                                break;
                                        }
                                        // Third dimension, used only if it is configured and
                                        // non-empty. Otherwise the two-dimension branch makes
                                        // items from the first two details.
                                        if (_DimnesionContext.Dimensions > 2 && oFields[2].Count > 0)
                                        {
                                            // Level 2 finds its token the same way as level 1, and
                                            // counter mode uses C with %M3.
                                            if (bCalcSeqNoInMatrix)
                                            {
                                                sArray = new object[][] { new object[] { "K", "M" } };
                                                if (LastSeqNumber(mItemLookupCode[2], "N", sArray)) // a useless condition
                                                {
                                                    ILCFieldType[2] = "";
                                                }
                                                else
                                                {
                                                    sArray = new object[][] { new object[] { "K", 2 }, new object[] { "M", 0 }, new object[] { "N", 5 } };
                                                    ILCFieldType[2] = AutoFindCode(ref mItemLookupCode[2], sArray, ref ILCFieldPos[2], ref ILCFieldSize[2]);
                                                    if (ILCFieldType[2] == "N")
                                                    {
                                                        if (oMatrix.ID != 0)
                                                        {
                                                            ILCFieldLastNo[2] = await oICWBase.GetLastLookupCodeNo(mItemLookupCode[2].Substring(0, (int)ILCFieldPos[2] - 1), ILCFieldSize[2], oMatrix.ID);
                                                        }
                                                        else
                                                        {
                                                            ILCFieldLastNo[2] = 0;
                                                        }

                                                        if (ILCFieldLastNo[2] == 0)
                                                        {
                                                            ILCFieldLastNo[2] = await oICWBase.GetLastLookupCodeNo(mItemLookupCode[2].Substring(0, (int)ILCFieldPos[2] - 1), ILCFieldSize[2], 0) + 1;
                                                        }
                                                        mItemLookupCode[2] = AutoCreateCode(mItemLookupCode[2], ILCFieldLastNo[2], ILCFieldPos[2], (int)ILCFieldSize[2], ref ILCFieldPosNext);
                                                        while (ILCFieldType[2] == "N")
                                                        {
                                                            ILCFieldType[2] = AutoFindCode(ref mItemLookupCode[2], sArray, ref ILCFieldPos[2], ref ILCFieldSize[2]);
                                                            if (ILCFieldType[2] == "N")
                                                            {
                                                                mItemLookupCode[2] = (AutoCreateCode(mItemLookupCode[2], "", ILCFieldPos[2], 0, ref ILCFieldPosNext));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                ILCFieldType[2] = "C";
                                            }
                                            // As for level 1, a level without its own token
                                            // continues right after the previous level's value,
                                            // with that level's type and width.
                                            if (ILCFieldType[2] == "")
                                            {
                                                ILCFieldPos[2] = ILCFieldPosNext;
                                                ILCFieldSize[2] = ILCFieldSize[1];
                                                ILCFieldType[2] = ILCFieldType[1];
                                            }
                                            // Recomputed inside the level-1 loop, so level 2's
                                            // numbering restarts for each level-1 detail.
                                            if (ILCFieldType[2] == "K")
                                            {
                                                ILCFieldLastNo[2] = await oICWBase.GetLastLookupCodeNo(mItemLookupCode[2].Substring(0, (int)ILCFieldPos[2] - 1), ILCFieldSize[2], 0) + 1;
                                            }
                                            else
                                            {
                                                ILCFieldLastNo[2] = 0;
                                            }
                                            ICW_DimDetailModel[] oField2 = new ICW_DimDetailModel[oFields[2].Count];
                                            oFields[2].CopyTo(oField2);
                                            for (int iofields2cnt = 0; iofields2cnt < oFields[2].Count; iofields2cnt++)
                                            {
                                                ILCFieldCount[2] = 1;

                                                for (long ILCFieldIndex3 = 1; ILCFieldIndex3 <= ILCFieldCount[2]; ILCFieldIndex3++)
                                                {
                                                    // Builds the final code for a three-dimension item.
                                                    // Counter mode substitutes %M3.
                                                    switch (ILCFieldType[2])
                                                    {
                                                        case "K":
                                                            mItemLookupCode[3] = AutoCreateCode(mItemLookupCode[2], ILCFieldLastNo[2], ILCFieldPos[2], (int)ILCFieldSize[2], ref ILCFieldPosNext);
                                                            break;
                                                        case "M":
                                                            mItemLookupCode[3] = AutoCreateCode(mItemLookupCode[2], oField2[iofields2cnt].Code, ILCFieldPos[2], (int)ILCFieldSize[2], ref ILCFieldPosNext);
                                                            break;
                                                        case "C":
                                                            sArray = new object[][] { new object[] { "M3", oField2[iofields2cnt].Code } };
                                                            mItemLookupCode[3] = AutoCreateText(mItemLookupCode[2], sArray);
                                                            break;
                                                        case "N":
                                                            mItemLookupCode[3] = mItemLookupCode[2];
                                                            break;
                                                    }
                                                    // Accepted only if this detail triple has not
                                                    // appeared earlier in the run and, for a class with
                                                    // a non-zero ID, is not already stored.
                                                    if (await CheckMatrixOK(oDimList, oMatrix.ID, oField0[iofields0cnt].Detail, oField1[iofields1cnt].Detail, oField2[iofields2cnt].Detail))
                                                    {
                                                        ILCCounter++;
                                                        sArray = new object[][] { new object[] { "N", 5 } };
                                                        // A remaining %N in the final code is numbered from
                                                        // ILCCounter in counter mode, and from
                                                        // ILCFieldLastNo[3] otherwise.
                                                        if (AutoFindCode(ref mItemLookupCode[3], sArray, ref ILCFieldPos[3], ref ILCFieldSize[3]) == "N")
                                                        {
                                                            if (!bCalcSeqNoInMatrix)
                                                            {
                                                                ILCFieldLastNo[3] = ILCCounter;
                                                            }
                                                            mItemLookupCode[3] = AutoCreateCode(mItemLookupCode[3], ILCFieldLastNo[3], ILCFieldPos[3], (int)ILCFieldSize[3], ref ILCFieldNU);
                                                        }
                                                        // The item carries this combination's details. The
                                                        // attributes are cleared, so A1 to A3 resolve to
                                                        // empty text.
                                                        oItem.ItemClassDetail1 = oField0[iofields0cnt].Detail;
                                                        oItem.ItemClassDetail2 = oField1[iofields1cnt].Detail;
                                                        oItem.ItemClassDetail3 = oField2[iofields2cnt].Detail;
                                                        oItem.Attribute0 = "";
                                                        oItem.Attribute1 = "";
                                                        oItem.Attribute2 = "";
                                                        oItem.Attribute3 = "";
                                                        // Keys for each combination: T1 to T3 are the
                                                        // details, t1 to t3 their codes, A1 to A3 the
                                                        // attributes and X1 to X3 the detail descriptions.
                                                        // Sub-descriptions are expanded from the saved
                                                        // templates, not from oItem, whose fields still hold
                                                        // the previous combination's text.
                                                        sArray = new object[][] { new object[] { "T1", oItem.ItemClassDetail1 }, new object[] { "T2", oItem.ItemClassDetail2 }, new object[] { "T3", oItem.ItemClassDetail3 }, new object[] { "t1", oField0[iofields0cnt].Code }, new object[] { "t2", oField1[iofields1cnt].Code }, new object[] { "t3", oField2[iofields2cnt].Code }, new object[] { "A1", oItem.Attribute1 }, new object[] { "A2", oItem.Attribute2 }, new object[] { "A3", oItem.Attribute3 }, new object[] { "X1", oField0[iofields0cnt].Description }, new object[] { "X2", oField1[iofields1cnt].Description }, new object[] { "X3", oField2[iofields2cnt].Description } };
                                                        oItem.SubDescription1 = AutoCreateText(mSubDescription1, sArray);
                                                        if (oItem.SubDescription1.Length > 30)
                                                        {
                                                            oItem.SubDescription1 = oItem.SubDescription1.Substring(0, 30);
                                                        }
                                                        oItem.SubDescription2 = AutoCreateText(mSubDescription2, sArray);
                                                        if (oItem.SubDescription2.Length > 30)
                                                        {
                                                            oItem.SubDescription2 = oItem.SubDescription2.Substring(0, 30);
                                                        }
                                                        oItem.SubDescription3 = AutoCreateText(mSubDescription3, sArray);
                                                        if (oItem.SubDescription3.Length > 30)
                                                        {
                                                            oItem.SubDescription3 = oItem.SubDescription3.Substring(0, 30);
                                                        }
                                                        // Leftover placeholders are removed: only %N in
                                                        // counter mode, and K, M and N tokens in sequence
                                                        // mode.
                                                        if (ILCFieldType[2] == "C")
                                                        {
                                                            sArray = new object[][] { new object[] { "N", "" } };
                                                        }
                                                        else
                                                        {
                                                            sArray = new object[][] { new object[] { "K", "" }, new object[] { "M", "" }, new object[] { "N", "" } };
                                                        }
                                                        // The code is capped at 25 characters after
                                                        // CheckCodeSize.
                                                        oItem.ItemLookupCode = oICWBase.CheckCodeSize(AutoCreateText(mItemLookupCode[3], sArray));
                                                        if (oItem.ItemLookupCode.Length > 25)
                                                        {
                                                            oItem.ItemLookupCode = oItem.ItemLookupCode.Substring(0, 25);
                                                        }
                                                        // Descriptions may also use keys 1 to 3 for the
                                                        // sub-descriptions just resolved. Both the
                                                        // description and the extended description are cut
                                                        // to 30.
                                                        sArray = new object[][] { new object[] { "1", oItem.SubDescription1 }, new object[] { "2", oItem.SubDescription2 }, new object[] { "3", oItem.SubDescription3 }, new object[] { "T1", oItem.ItemClassDetail1 }, new object[] { "T2", oItem.ItemClassDetail2 }, new object[] { "T3", oItem.ItemClassDetail3 }, new object[] { "t1", oField0[iofields0cnt].Code }, new object[] { "t2", oField1[iofields1cnt].Code }, new object[] { "t3", oField2[iofields2cnt].Code }, new object[] { "A1", oItem.Attribute1 }, new object[] { "A2", oItem.Attribute2 }, new object[] { "A3", oItem.Attribute3 }, new object[] { "X1", oField0[iofields0cnt].Description }, new object[] { "X2", oField1[iofields1cnt].Description }, new object[] { "X3", oField2[iofields2cnt].Description } };
                                                        oItem.Description = AutoCreateText(mDescription, sArray);
                                                        if (oItem.Description.Length > 30)
                                                        {
                                                            oItem.Description = oItem.Description.Substring(0, 30);
                                                        }
                                                        oItem.ExtendedDescription = AutoCreateText(mExtendedDescription, sArray);
                                                        if (oItem.ExtendedDescription.Length > 30)
                                                        {
                                                            oItem.ExtendedDescription = oItem.ExtendedDescription.Substring(0, 30);
                                                        }
                                                        
                                                        vc.UpdateObjToGrid(true, oItem);
                                                        // Marking all three levels lets each enclosing loop
                                                        // advance its sequence number after its current
                                                        // detail.
                                                        ILCFieldIncrNo[0] = true;
                                                        ILCFieldIncrNo[1] = true;
                                                        ILCFieldIncrNo[2] = true;
                                                    }
                                                    // Level 2's number advances only after a detail that
                                                    // produced an item, so rejected combinations leave
                                                    // no gap.
                                                    if (ILCFieldIncrNo[2])
                                                    {
                                                        ILCFieldIncrNo[2] = false;
                                                        ILCFieldLastNo[2] = ILCFieldLastNo[2] + 1;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Two-dimension item: the third detail is empty, so
                                            // the duplicate key ends in a colon, for example
                                            // S:Red:.
                                            if (await CheckMatrixOK(oDimList, oMatrix.ID, oField0[iofields0cnt].Detail, oField1[iofields1cnt].Detail, ""))
                                            {
                                                ILCCounter++;
                                                sArray = new object[][] { new object[] { "N", 5 } };
                                                // The number goes into the level-2 code. That code
                                                // is rebuilt for each detail, so this change does
                                                // not carry over to the next one.
                                                if (AutoFindCode(ref mItemLookupCode[2], sArray, ref ILCFieldPos[2], ref ILCFieldSize[2]) == "N")
                                                {
                                                    if (!bCalcSeqNoInMatrix)
                                                    {
                                                        ILCFieldLastNo[2] = ILCCounter;
                                                    }
                                                    mItemLookupCode[2] = AutoCreateCode(mItemLookupCode[2], ILCFieldLastNo[2], ILCFieldPos[2], (int)ILCFieldSize[2], ref ILCFieldNU);
                                                }
                                                oItem.ItemClassDetail1 = oField0[iofields0cnt].Detail;
                                                oItem.ItemClassDetail2 = oField1[iofields1cnt].Detail;
                                                oItem.ItemClassDetail3 = "";
                                                oItem.Attribute0 = "";
                                                oItem.Attribute1 = "";
                                                oItem.Attribute2 = "";
                                                oItem.Attribute3 = "";
                                                sArray = new object[][] { new object[] { "T1", oItem.ItemClassDetail1 }, new object[] { "T2", oItem.ItemClassDetail2 }, new object[] { "T3", oItem.ItemClassDetail3 }, new object[] { "t1", oField0[iofields0cnt].Code }, new object[] { "t2", oField1[iofields1cnt].Code }, new object[] { "t3", "" }, new object[] { "A1", oItem.Attribute1 }, new object[] { "A2", oItem.Attribute2 }, new object[] { "A3", oItem.Attribute3 }, new object[] { "X1", oField0[iofields0cnt].Description }, new object[] { "X2", oField1[iofields1cnt].Description }, new object[] { "X3", "" } };
                                                oItem.SubDescription1 = AutoCreateText(mSubDescription1, sArray);
                                                if (oItem.SubDescription1.Length > 30)
                                                {
                                                    oItem.SubDescription1 = oItem.SubDescription1.Substring(0, 30);
                                                }
                                                oItem.SubDescription2 = AutoCreateText(mSubDescription2, sArray);
                                                if (oItem.SubDescription2.Length > 30)
                                                {
                                                    oItem.SubDescription2 = oItem.SubDescription2.Substring(0, 30);
                                                }
                                                oItem.SubDescription3 = AutoCreateText(mSubDescription3, sArray);
                                                if (oItem.SubDescription3.Length > 30)
                                                {
                                                    oItem.SubDescription3 = oItem.SubDescription3.Substring(0, 30);
                                                }
                                                // In counter mode an unused %M3 and %N are dropped.
                                                // In sequence mode the K, M and N tokens are
                                                // dropped.
                                                if (ILCFieldType[1] == "C")
                                                {
                                                    sArray = new object[][] { new object[] { "M3", "" }, new object[] { "N", "" } };
                                                }
                                                else
                                                {
                                                    sArray = new object[][] { new object[] { "K", "" }, new object[] { "M", "" }, new object[] { "N", "" } };
                                                }
                                                oItem.ItemLookupCode = oICWBase.CheckCodeSize(AutoCreateText(mItemLookupCode[2], sArray));
                                                if (oItem.ItemLookupCode.Length > 25)
                                                {
                                                    oItem.ItemLookupCode = oItem.ItemLookupCode.Substring(0, 25);
                                                }
                                                sArray = new object[][] { new object[] { "1", oItem.SubDescription1 }, new object[] { "2", oItem.SubDescription2 }, new object[] { "3", oItem.SubDescription3 }, new object[] { "T1", oItem.ItemClassDetail1 }, new object[] { "T2", oItem.ItemClassDetail2 }, new object[] { "T3", oItem.ItemClassDetail3 }, new object[] { "t1", oField0[iofields0cnt].Code }, new object[] { "t2", oField1[iofields1cnt].Code }, new object[] { "t3", "" }, new object[] { "A1", oItem.Attribute1 }, new object[] { "A2", oItem.Attribute2 }, new object[] { "A3", oItem.Attribute3 }, new object[] { "X1", (oField0[iofields0cnt].Description == null ? "" : oField0[iofields0cnt].Description) }, new object[] { "X2", oField1[iofields1cnt].Description }, new object[] { "X3", "" } };
                                                oItem.Description = AutoCreateText(mDescription, sArray);
                                                if (oItem.Description.Length > 30)
                                                {
                                                    oItem.Description = oItem.Description.Substring(0, 30);
                                                }
                                                oItem.ExtendedDescription = AutoCreateText(mExtendedDescription, sArray);
                                                if (oItem.ExtendedDescription.Length > 30)
                                                {
                                                    oItem.ExtendedDescription = oItem.ExtendedDescription.Substring(0, 30);
                                                }
                                                vc.UpdateObjToGrid(true, oItem);
                                                ILCFieldIncrNo[0] = true;
                                                ILCFieldIncrNo[1] = true;
                                            }
                                        }
                                        // Level 1 advances after a level-1 detail that produced at
                                        // least one item.
                                        if (ILCFieldIncrNo[1])
                                        {
                                            ILCFieldIncrNo[1] = false;
                                            ILCFieldLastNo[1] = ILCFieldLastNo[1] + 1;
                                        }
                                }
                            }
                        }
                        else
                        {
                            // One-dimension item: only the first detail is set, and the duplicate
                            // key is Detail1 followed by two colons.
                            if (await CheckMatrixOK(oDimList, oMatrix.ID, oField0[iofields0cnt].Detail, "", ""))
                            {
                                ILCCounter++;
                                sArray = new object[][] { new object[] { "N", 5 } };
                                // The level-1 code is rebuilt for each level-0 detail, so
                                // numbering it here affects only this item.
                                if (AutoFindCode(ref mItemLookupCode[1], sArray, ref ILCFieldPos[1], ref ILCFieldSize[1]) == "N")
                                {
                                    if (!bCalcSeqNoInMatrix)
                                    {
                                        ILCFieldLastNo[1] = ILCCounter;
                                    }
                                    mItemLookupCode[1] = AutoCreateCode(mItemLookupCode[1], ILCFieldLastNo[1], ILCFieldPos[1], (int)ILCFieldSize[1], ref ILCFieldNU);
                                }
                                oItem.ItemClassDetail1 = oField0[iofields0cnt].Detail;
                                oItem.ItemClassDetail2 = "";
                                oItem.ItemClassDetail3 = "";
                                oItem.Attribute0 = "";
                                oItem.Attribute1 = "";
                                oItem.Attribute2 = "";
                                oItem.Attribute3 = "";
                                sArray = new object[][] { new object[] { "T1", oItem.ItemClassDetail1 }, new object[] { "T2", oItem.ItemClassDetail2 }, new object[] { "T3", oItem.ItemClassDetail3 }, new object[] { "t1", oField0[iofields0cnt].Code }, new object[] { "t2", "" }, new object[] { "t3", "" }, new object[] { "A1", oItem.Attribute1 }, new object[] { "A2", oItem.Attribute2 }, new object[] { "A3", oItem.Attribute3 }, new object[] { "X1", oField0[iofields0cnt].Description }, new object[] { "X2", "" }, new object[] { "X3", "" } };
                                oItem.SubDescription1 = AutoCreateText(mSubDescription1, sArray);
                                if (oItem.SubDescription1.Length > 30)
                                {
                                    oItem.SubDescription1 = oItem.SubDescription1.Substring(0, 30);
                                }
                                oItem.SubDescription2 = AutoCreateText(mSubDescription2, sArray);
                                if (oItem.SubDescription2.Length > 30)
                                {
                                    oItem.SubDescription2 = oItem.SubDescription2.Substring(0, 30);
                                }
                                oItem.SubDescription3 = AutoCreateText(mSubDescription3, sArray);
                                if (oItem.SubDescription3.Length > 30)
                                {
                                    oItem.SubDescription3 = oItem.SubDescription3.Substring(0, 30);
                                }
                                // Counter mode removes any unused %M2, %M3 and %N. Sequence mode
                                // removes the K, M and N tokens.
                                if (ILCFieldType[0] == "C")
                                {
                                    sArray = new object[][] { new object[] { "M2", "" }, new object[] { "M3", "" }, new object[] { "N", "" } };
                                }
                                else
                                {
                                    sArray = new object[][] { new object[] { "K", "" }, new object[] { "M", "" }, new object[] { "N", "" } };
                                }
                                oItem.ItemLookupCode = oICWBase.CheckCodeSize(AutoCreateText(mItemLookupCode[1], sArray));
                                if (oItem.ItemLookupCode.Length > 25)
                                {
                                    oItem.ItemLookupCode = oItem.ItemLookupCode.Substring(0, 25);
                                }
                                sArray = new object[][] { new object[] { "1", oItem.SubDescription1 }, new object[] { "2", oItem.SubDescription2 }, new object[] { "3", oItem.SubDescription3 }, new object[] { "T1", oItem.ItemClassDetail1 }, new object[] { "T2", oItem.ItemClassDetail2 }, new object[] { "T3", oItem.ItemClassDetail3 }, new object[] { "t1", oField0[iofields0cnt].Code }, new object[] { "t2", "" }, new object[] { "t3", "" }, new object[] { "A1", oItem.Attribute1 }, new object[] { "A2", oItem.Attribute2 }, new object[] { "A3", oItem.Attribute3 }, new object[] { "X1", (oField0[iofields0cnt].Description == null ? "" : oField0[iofields0cnt].Description) }, new object[] { "X2", "" }, new object[] { "X3", "" } };
                                oItem.Description = AutoCreateText(mDescription, sArray);
                                if (oItem.Description.Length > 30)
                                {
                                    oItem.Description = oItem.Description.Substring(0, 30);
                                }
                                oItem.ExtendedDescription = AutoCreateText(mExtendedDescription, sArray);
                                if (oItem.ExtendedDescription.Length > 30)
                                {
                                    oItem.ExtendedDescription = oItem.ExtendedDescription.Substring(0, 30);
                                }
                                vc.UpdateObjToGrid(true, oItem);
                                ILCFieldIncrNo[0] = true;
                            }
                        }

                        // Level 0 advances only after a detail with at least one accepted
                        // combination. Example: in a width-2 K series starting at 04, the next
                        // detail gets 05 only if the previous one produced an item.
                        if (ILCFieldIncrNo[0])
                        {
                            ILCFieldIncrNo[0] = false;
                            ILCFieldLastNo[0] = ILCFieldLastNo[0] + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks if a combination of Classes has been previusly inserted
        /// </summary>
        /// <param name="oDimList">Combinations already generated</param>
        /// <param name="oClassID">Item class ID</param>
        /// <param name="Detail1">First dimension detail</param>
        /// <param name="Detail2">Second dimension detail</param>
        /// <param name="Detail3">Third dimension detail</param>
        private async Task<bool> CheckMatrixOK(Dictionary<string, string> oDimList, int oClassID, string Detail1, string Detail2, string Detail3)
        {
            bool oreturn;
            // The key joins the three details with colons, so "S", "Red" and "" give S:Red:. A
            // null detail joins as empty text, so null and empty details give the same key.
            string oKey = Detail1 + ":" + Detail2 + ":" + Detail3;
            if (oDimList.ContainsKey(oKey))
            {
                oreturn = false;
            }
            else
            {
                // The key is recorded before the database check, so a combination the database
                // rejects is also rejected on a later repeat without another query.
                oDimList.Add(oKey, "");
                oreturn = true;
            }
            // With class ID 0, only repeats within the run are rejected.
            if (oreturn & oClassID != 0)
            {
                oreturn = await CheckItemDimensions(oClassID, Detail1, Detail2, Detail3);
            }
            return oreturn;
        }

        /// <summary>
        /// Checks that a combination of dimension details is not used yet by a wizard item or an item class component
        /// </summary>
        /// <param name="ID">Item class ID</param>
        /// <param name="Detail1">First dimension detail</param>
        /// <param name="Detail2">Second dimension detail</param>
        /// <param name="Detail3">Third dimension detail</param>
        public async Task<bool> CheckItemDimensions(int ID, string Detail1, string Detail2, string Detail3)
        {
            string sCmd = "";
            // Values are formatted by oICWBase.ToSpParm. The query looks for a wizard item of this
            // class with the same three details.
            sCmd = "SELECT ID From MELDADEX_ICW_Item WHERE (ItemClassID = " + oICWBase.ToSpParm(ID, MELDADEX.Central.Models.Enums.COL_TYPE.cNU) + ") AND (ItemClassDetail1 = " + oICWBase.ToSpParm(Detail1, MELDADEX.Central.Models.Enums.COL_TYPE.cBT) + ") AND (ItemClassDetail2 = " + oICWBase.ToSpParm(Detail2, MELDADEX.Central.Models.Enums.COL_TYPE.cBT) + ") AND (ItemClassDetail3 = " + oICWBase.ToSpParm(Detail3, MELDADEX.Central.Models.Enums.COL_TYPE.cBT) + ")";
            bool oReturn;
            // The query yields null when no such wizard item exists, which counts as free.
            oReturn = await _ICWQueries.GetLastLookupCodeNo(sCmd) == null;
            if (oReturn)
            {
                // The item class component table is consulted only for a positive class ID. A
                // negative ID is judged by the wizard items alone.
                if (ID > 0)
                {
                    sCmd = "SELECT ID From ItemClassComponent A WHERE (ItemClassID = " + oICWBase.ToSpParm(ID, MELDADEX.Central.Models.Enums.COL_TYPE.cNU) + ") AND (Detail1 = " + oICWBase.ToSpParm(Detail1, MELDADEX.Central.Models.Enums.COL_TYPE.cBT) + ") AND (Detail2 = " + oICWBase.ToSpParm(Detail2, MELDADEX.Central.Models.Enums.COL_TYPE.cBT) + ") AND (Detail3 = " + oICWBase.ToSpParm(Detail3, MELDADEX.Central.Models.Enums.COL_TYPE.cBT) + ")";
                    // Free only when the component query returns ID 0.
                    oReturn = await _ICWQueries.GetItemClassComponentIDByIdAsync(sCmd) == 0;
                }
            }
            return oReturn;
        }

        /// <summary>
        /// Returns false for any mask, which is why MakeMatrix always takes the else branch after
        /// calling it. An empty MaskValue makes Substring throw.
        /// </summary>
        public bool LastSeqNumber(string Mask, string MaskValue, object MaskValues)
        {
            bool result = false;

            double iFldPos = Mask.IndexOf("%" + MaskValue.Substring(0, 1)) + 1;

            return result;
        }

        /// <summary>
        /// Reports whether the first character of the first entry's key, after %, is the first
        /// placeholder in Mask. If so, it returns that placeholder's 1-based position and width
        /// without changing Mask. The width is the entry's value unless {n} follows the key.
        /// Example: "%N{4}X" with {"N", 5} gives true, position 1 and width 4. "A%DB%N" gives false
        /// because %D comes first, and position and width then stay 0.
        /// </summary>
        public bool FirstSeqNumber(string Mask, dynamic MaskValue, ref long FldPos, ref long FldSize)
        {
            bool result = false;
            string sTest;
            FldPos = 0;
            FldSize = 0;

            // IndexOf returns -1 when the text is absent, so adding 1 turns not-found into 0 and
            // positions into 1-based values.
            long iTestString = Mask.IndexOf("%" + Convert.ToString(MaskValue[0][0]).Substring(0, 1)) + 1;
            if (iTestString == 0)
            {
                return result;
            }
            if (Mask.IndexOf("%") + 1 < iTestString)
            {
                return result;
            }
            FldPos = iTestString;
            FldSize = Convert.ToInt64(MaskValue[0][1]);

            // FldPos is the 1-based position of %, so index FldPos + 1 skips both the % and the
            // key letter.
            sTest = Mask.Substring((int)(FldPos + 1));
            if (sTest.Length > 0 && sTest.Substring(0, 1) == "{")
            {
                long iTmp = sTest.IndexOf("}") + 1;
                if (iTmp > 0)
                {
                    // The width text lies between the braces. A value that is not a number keeps
                    // the entry's width.
                    string sTmpStr = sTest.Substring(1, (int)(iTmp - 2));
                    int ii;
                    if (Int32.TryParse(sTmpStr, out ii))
                    {
                        FldSize = Convert.ToInt32(sTmpStr);
                    }
                }
            }
            result = true;
            return result;
        }

        /// <summary>
        /// Replaces each % placeholder in Mask whose key matches an entry of MaskValues. Entries
        /// are tried in array order, and the first whose key starts the text after % wins. A key
        /// may be followed by {n}: a long value is zero-padded to n, and any other value is cut to
        /// n and zero-padded if it then parses as an Int32. Unmatched % signs stay in the output.
        /// Example: "AB%D-%U1{4}" with D="12" and U1="7" gives "AB12-0007".
        /// </summary>
        public string AutoCreateText(string Mask, object[][] MaskValues)
        {
            string result = "";
            string mResult = "";
            int iFind;
            long iFldSize;

            result = Mask;
            // result holds the unprocessed rest of the mask, and mResult holds the output so far.
            while (result != "")
            {
                iFind = result.IndexOf("%") + 1;
                if (iFind != 0)
                {
                    // The % is copied into the output as well and is dropped again only when a key
                    // matches.
                    mResult = mResult + result.Substring(0, iFind);
                    result = result.Substring(iFind);
                    // A trailing % has no key to match and stays in the output.
                    if (result.Length > 0)
                    {
                        for (int i = MaskValues.GetLowerBound(0); i <= MaskValues.GetUpperBound(0); i++)
                        {
                            // Matching is ordinal, case-sensitive and by prefix, so if a table
                            // held both U and U1, the entry listed earlier would win for %U1.
                            string sKey = Convert.ToString(MaskValues[i][0]);
                            if (result.Length >= sKey.Length)
                            {
                                if (sKey == result.Substring(0, sKey.Length))
                                {
                                    string rMaskValue = Convert.ToString(MaskValues[i][1]);
                                    result = result.Substring(sKey.Length);
                                    iFldSize = 0;
                                    if (result.Length > 0 && result.Substring(0, 1) == "{")
                                    {
                                        iFind = result.IndexOf("}") + 1;
                                        int ii;
                                        // A brace with no closing } or with a non-numeric width is
                                        // not consumed and appears in the output as literal text.
                                        if (iFind > 0 && Int32.TryParse(result.Substring(1, iFind - 2), out ii))
                                        {
                                            iFldSize = ii;
                                            if (result.Length >= iFind + 1)
                                            {
                                                result = result.Substring(iFind);
                                            }
                                            else
                                            {
                                                result = "";
                                            }
                                        }
                                    }
                                    if (iFldSize > 0)
                                    {
                                        // Only a value boxed as long is padded without cutting.
                                        // Ints, doubles and strings take the cut-then-pad path.
                                        if (MaskValues[i][1].GetType().Equals(typeof(long)))
                                        {
                                            if (iFldSize > rMaskValue.Length)
                                            {
                                                rMaskValue = AddZeroPrefix(iFldSize - rMaskValue.Length) + rMaskValue;
                                            }
                                        }
                                        else
                                        {
                                            if (rMaskValue.Length > iFldSize)
                                            {
                                                rMaskValue = rMaskValue.Substring(0, (int)iFldSize);
                                            }
                                            int ij;
                                            // A value that is not an Int32 after cutting, such as
                                            // letters, is not padded.
                                            if (Int32.TryParse(rMaskValue, out ij))
                                            {
                                                rMaskValue = AddZeroPrefix(iFldSize - rMaskValue.Length) + rMaskValue;
                                            }
                                        }
                                    }
                                    // Replaces the % kept at the end of the output with the value.
                                    mResult = mResult.Substring(0, mResult.Length - 1) + rMaskValue;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no % left, the rest is copied unchanged.
                    mResult = mResult + result;
                    result = "";
                }
            }
            return mResult;
        }

        /// <summary>
        /// Returns cnt zeros, so 3 gives 000. Zero or a negative count gives empty text.
        /// </summary>
        private string AddZeroPrefix(object cnt)
        {
            string result = "";
            for (int i = 1; i <= Convert.ToInt64(cnt); i++)
            {
                result += "0";
            }
            return result;
        }

        /// <summary>
        /// Inserts MaskValue into Mask at the 1-based position FldPos. FldPosNext reports where the
        /// inserted value ends. A double is left-padded with zeros to FldSize. Any other value is
        /// cut to FldSize characters, and one that is a shorter number is left-padded with zeros
        /// like a double. With FldSize 0 the text goes in unchanged, so an empty value
        /// with size 0 leaves Mask as it is. When FldPos is past the end of Mask the value is
        /// appended: ("ABC", 13.0, 4, 5) gives "ABC00013" with FldPosNext 9. An empty Mask returns
        /// the value alone.
        /// </summary>
        public string AutoCreateCode(string Mask, object MaskValue, long FldPos, int FldSize, ref long FldPosNext)
        {
            string result = "";
            string rMaskValue = Convert.ToString(MaskValue);
            if (FldSize > 0)
            {
                // MakeAuto and MakeMatrix pass their counters as doubles, so a counter wider than
                // FldSize, such as 123 in a width-2 field, is inserted whole.
                if (MaskValue.GetType().Equals(typeof(double)))
                {
                    if (FldSize > rMaskValue.Length)
                    {
                        int ncount = (FldSize - rMaskValue.Length);
                        string prefZ = "";
                        for (int i = 0; i < ncount; i++)
                        {
                            prefZ = prefZ + "0";
                        }
                        rMaskValue = prefZ + rMaskValue;
                    }
                }
                else
                {
                    if (rMaskValue.Length > FldSize)
                    {
                        rMaskValue = rMaskValue.Substring(0, FldSize);
                    }
                    int ii;
                    if (Int32.TryParse(rMaskValue, out ii))
                    {
                        if (FldSize > rMaskValue.Length)
                        {
                            rMaskValue = AddZeroPrefix(FldSize - rMaskValue.Length) + rMaskValue;
                        }
                    }
                }
            }
            // MakeMatrix reads FldPosNext to place a level that has no token of its own directly
            // after this value.
            FldPosNext = FldPos + rMaskValue.Length;
            if (Mask != "")
            {
                if (FldPos > Mask.Length)
                {
                    // FldPos must be at least 1 whenever Mask is not empty, because FldPos - 1 is
                    // used as a substring length.
                    result = Mask.Substring(0, (int)FldPos - 1) + rMaskValue;
                }
                else
                {
                    result = Mask.Substring(0, (int)FldPos - 1) + rMaskValue + Mask.Substring((int)FldPos - 1);
                }
            }
            else
            {
                result = rMaskValue;
            }
            return result;
        }

        /// <summary>
        /// Finds the earliest placeholder in Mask whose % is followed by the first character of any
        /// entry's key, removes it and any following {n} from Mask, and returns that key with its
        /// 1-based position and width. The width is the entry's value or n, and ties go to the
        /// earlier entry. When nothing matches, it returns empty text with position and width 0. If
        /// SetDefault is set and MaskValues is not empty, it instead returns the first entry's key
        /// and width with the position just past the end, leaving Mask unchanged. Example:
        /// "AB%N{3}CD" with {"N",5} becomes "ABCD" and returns N, position 3, width 3.
        /// </summary>
        public string AutoFindCode(ref string Mask, object[][] MaskValues, ref long FldPos, ref long FldSize, bool SetDefault = false)
        {
            string result;
            string rMaskFind;
            long iFldPos;
            int i;
            string rMaskValue = "";

            FldPos = 0;
            FldSize = 0;
            for (i = MaskValues.GetLowerBound(0); i <= MaskValues.GetUpperBound(0); i++)
            {
                // Only the first character of the key is compared, so a key such as N matches %N
                // whatever follows it.
                iFldPos = (long)Mask.IndexOf("%" + Convert.ToString(MaskValues[i][0]).Substring(0, 1), 0) + 1;
                if (iFldPos != 0 && (FldPos == 0 | iFldPos < FldPos))
                {
                    FldPos = iFldPos;
                    // Convert.ToInt64 needs the entry's value to be numeric.
                    FldSize = Convert.ToInt64(MaskValues[i][1]);
                    rMaskValue = Convert.ToString(MaskValues[i][0]);
                }
            }
            if (rMaskValue != "")
            {
                result = Mask.Substring(0, (int)FldPos - 1);
                // The rest of the mask starts after the % and the key letter.
                rMaskFind = (Mask.Substring((int)FldPos + 1, Mask.Length - ((int)FldPos + 1)));
                if (rMaskFind.Length > 0 && rMaskFind.Substring(0, 1) == "{")
                {
                    long iTmpFld = rMaskFind.IndexOf("}") + 1;
                    if (iTmpFld > 0)
                    {
                        int iTmpFldSize;
                        if (Int32.TryParse(rMaskFind.Substring(1, (int)iTmpFld - 2), out iTmpFldSize))
                        {
                            FldSize = iTmpFldSize;
                            if (rMaskFind.Length > iTmpFld)
                            {
                                rMaskFind = rMaskFind.Substring((int)iTmpFld);
                            }
                            else
                            {
                                rMaskFind = "";
                            }
                        }
                    }
                }
                Mask = result + rMaskFind;
            }
            else
            {
                if (SetDefault && MaskValues.GetUpperBound(0) >= MaskValues.GetLowerBound(0))
                {
                    i = MaskValues.GetLowerBound(0);
                    // The default field sits at the end of the mask, so AutoCreateCode then
                    // appends the value.
                    FldPos = Mask.Length + 1;
                    FldSize = Convert.ToInt64(MaskValues[i][1]);
                    rMaskValue = Convert.ToString(MaskValues[i][0]);
                }
            }
            return rMaskValue;
        }

        public async Task<string> GetSupplierCode(int SupplierID)
        {
            ItemCreationWizardModel oRow;
            string result = "";
            // The SELECT aliases Code as Description so that it fills that property of the
            // returned model. When no row is returned, the result is empty text.
            string sCmd = "select Code as Description from Supplier where ID ='" + SupplierID.ToString() + "'";
            oRow = await _ICWQueries.GetLastLookupCodeNo(sCmd);

            if (oRow != null)
            {
                result = oRow.Description;
            }
            else
            {
                result = "";
            }
            return result;
        }

        public async Task<string> GetDepartmentCode(string DepartmentID)
        {
            ItemCreationWizardModel oRow;
            string result = "";
            // Single quotes are doubled and null becomes empty text before the value goes into the
            // quoted ID. Code is aliased to DepartmentCode to fill that model property.
            string sCmd = "select Code as DepartmentCode from Department where ID = '" + (DepartmentID ?? "").Replace("'", "''") + "'";
            oRow = await _ICWQueries.GetLastLookupCodeNo(sCmd);

            if (oRow != null)
            {
                result = oRow.DepartmentCode;
            }
            else
            {
                result = "";
            }
            return result;
        }

        public async Task<string> GetCategoryCode(int CategoryCode)
        {
            ItemCreationWizardModel oRow;
            string result = "";
            // The int ID is compared as quoted text, and Code is aliased to CategoryCode to fill
            // that model property.
            string sCmd = "select Code as CategoryCode from Category where ID = '" + CategoryCode.ToString() + "'";
            oRow = await _ICWQueries.GetLastLookupCodeNo(sCmd);

            if (oRow != null)
            {
                result = oRow.CategoryCode;
            }
            else
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Reruns InitializeAsync with the state of the last call. It passes the same model
        /// objects, which the earlier run already rewrote with resolved text, so that text serves
        /// as the template this time.
        /// </summary>
        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view, _context, _oItem, _oItem2, _ItemClass, _DimnesionContext);
        }

        /// <summary>
        /// Sets every row's selection through vc and republishes the grid's DataSet to the view. vc
        /// exists only after InitializeAsync has run in Auto or Matrix mode.
        /// </summary>
        public void Select_UnSelectAllTick(bool IsChecked)
        {
            vc.Select_UnSelectAllRows(IsChecked);
            _view.PreviewItemsGrd = vc.dgv.DataSet;
        }

        /// <summary>
        /// Validates the preview grid on a copy and returns false when the lookup code or alias of
        /// a ticked row clashes with the database or with an earlier row; such rows are unticked
        /// and marked Red. Rows with an empty lookup code are removed. With Initial true, every
        /// remaining row is ticked again and its mark cleared, so only the return value reports a
        /// clash. The copy then replaces the grid's contents and is pushed to the view.
        /// </summary>
        public async Task<bool> CheckLists(bool Initial)
        {
            bool mResult = true;
            double oRow = 0;
            DataTable oRs2;
            double oRow2 = 0;

            // All edits go to this copy, which replaces the grid's rows at the end.
            oRs2 = vc.dgv.Copy();
            for (int i = 0; i < oRs2.Rows.Count; i++)
            {
                if (Convert.ToString(oRs2.Rows[i]["ItemLookupCode"]) == "")
                {
                    oRs2.Rows[i]["Inc"] = false;
                    oRs2.Rows[i].Delete();
                    // The row leaves the table now, so the next row takes index i and is checked.
                    oRs2.AcceptChanges();
                    i--;
                }
                else
                {
                    // The code is normalised by CheckCodeSize before both checks, and the
                    // normalised value is written back to the row.
                    oRs2.Rows[i]["ItemLookupCode"] = oICWBase.CheckCodeSize(Convert.ToString(oRs2.Rows[i]["ItemLookupCode"]));
                    // Any non-zero result counts as a clash. The grid is searched only when the
                    // database reports none.
                    oRow = await oICWBase.CheckItemLookupCode_DB(Convert.ToString(oRs2.Rows[i]["ItemLookupCode"]), true, false, false);
                    if (oRow == 0)
                    {
                        // Only rows above this one are compared, so of two equal codes the later
                        // row is the one flagged.
                        oRow = await CheckItemLookupCode_Grid(oRs2, Convert.ToString(oRs2.Rows[i]["ItemLookupCode"]), i);
                    }
                    oRow2 = 0;
                    if (Convert.ToString(oRs2.Rows[i]["Alias"]) != "")
                    {
                        // An alias equal to its own row's code, by case-sensitive comparison,
                        // counts as a clash without any lookup.
                        if (Convert.ToString(oRs2.Rows[i]["Alias"]) == Convert.ToString(oRs2.Rows[i]["ItemLookupCode"]))
                        {
                            oRow2 = -1;
                        }
                        if (oRow2 == 0)
                        {
                            oRow2 = await oICWBase.CheckItemLookupCode_DB(Convert.ToString(oRs2.Rows[i]["Alias"]), true, false, false);
                        }
                        if (oRow2 == 0)
                        {
                            oRow2 = await CheckItemLookupCode_Grid(oRs2, Convert.ToString(oRs2.Rows[i]["Alias"]), i);
                        }
                        // A clashing alias is cleared both in the row and on _oItem, and the row
                        // is still flagged below.
                        if (oRow2 != 0)
                        {
                            _oItem.Alias = "";
                            oRs2.Rows[i]["Alias"] = "";
                        }
                    }
                    // Only rows that are still ticked are flagged. Unticked rows keep their state.
                    if ((oRow != 0 | oRow2 != 0) && Convert.ToBoolean(oRs2.Rows[i]["Inc"]))
                    {
                        mResult = false;
                        oRs2.Rows[i]["Inc"] = false;
                        oRs2.Rows[i]["ModifyRow"] = "Red";
                    }
                    // On the initial pass every row is ticked and unmarked, even one just flagged.
                    // On later passes, rows still ticked have their mark cleared.
                    if (Initial || Convert.ToBoolean(oRs2.Rows[i]["Inc"]))
                    {
                        oRs2.Rows[i]["Inc"] = true;
                        oRow = 0;
                        oRs2.Rows[i]["ModifyRow"] = "";
                    }
                }
            }
            oRs2.AcceptChanges();
            // The grid is emptied and refilled from the copy, and columns that exist only in the
            // copy are ignored.
            vc.dgv.Clear();
            vc.dgv.Merge(oRs2, false, MissingSchemaAction.Ignore);
            vc.dgv.AcceptChanges();
            _view.PreviewItemsGrd = vc.dgv.DataSet;
            return mResult;
        }

        /// <summary>
        /// Returns -1 when sCode matches the lookup code or alias of any row above curRow,
        /// comparing upper-cased text, and 0 otherwise. Row 0 always gives 0. Example: rows AB1
        /// then ab1 with curRow 1 give -1. The method awaits nothing and completes synchronously.
        /// </summary>
        public async Task<double> CheckItemLookupCode_Grid(DataTable dt, string sCode, int curRow)
        {

            double result = 0;
            string xCode = "";
            xCode = sCode.ToUpper();
            if (curRow != 0)
            {
                curRow = curRow - 1;

                for (int i = curRow; i >= 0; i--)
                {
                    if ((Convert.ToString(dt.Rows[i]["ItemLookupCode"]).ToUpper()) == xCode || (Convert.ToString(dt.Rows[i]["Alias"]).ToUpper()) == xCode)
                    {
                        result = -1;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Saves every ticked grid row as a wizard item and returns their lookup codes in grid
        /// order. When a dimension context exists, an item class is inserted first and every item
        /// gets its ID; otherwise items get class ID 0. Each insert runs in its own transaction
        /// context, so when a row fails, the contexts of the rows before it have already been ended
        /// and the exception is rethrown.
        /// </summary>
        public async Task<string[]> SaveItemPrivew()
        {

            int lastItemID = 0;
            int itemClassID = 0;
            // Sized for all rows. Only ticked rows fill slots, from the front, so the trailing
            // slots stay null.
            var arrItemLookupCcode = new string[vc.dgv.Rows.Count];
            var index = 0;
            if (_DimnesionContext != null)
            {
                var topId = await _ICWQueries.GetTOPIDFromICW_ItemClassModel();
                itemClassID = topId;
                // The new class ID is one below the returned value, or -1 when that value is 0.
                // Example: -3 gives -4.
                if (itemClassID == 0)
                    itemClassID = -1;
                else
                    itemClassID = itemClassID - 1;

                _ItemClass.ID = itemClassID;
                using (var context = await _data.StartTransactionContextAsync())
                {

                    _ItemClass.SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0);
                    await _itemCommands.InsertICWItemClassAsync(context, _ItemClass);
                    await context.EndTransactionAsync();

                }
            }

            foreach (DataRow dr in vc.dgv.Rows)
            {
                if (Convert.ToBoolean(dr["Inc"]))
                {

                    // _oItem is replaced for each saved row, so after saving it holds the last
                    // saved item rather than the wizard's model.
                    _oItem = new ItemCreationWizardModel();

                    // ORDER BY ID without DESC picks the row with the smallest ID. That ID, or 0
                    // when nothing is returned, is passed to vc.UpdateGridToObj.
                    _oItem = await _ICWQueries.GetLastLookupCodeNo("SELECT TOP 1 ID From MELDADEX_ICW_Item ORDER BY ID");

                    using (var context = await _data.StartTransactionContextAsync())
                    {
                        try
                        {

                            if (_oItem != null)
                                _oItem = vc.UpdateGridToObj(dr, (_oItem.ID), false);
                            else
                                _oItem = vc.UpdateGridToObj(dr, 0, false);


                            // A row with a parent quantity is linked to the item saved just before
                            // it. When the previous row was unticked, or this is the first row,
                            // lastItemID is 0 and the parent quantity is cleared instead.
                            if (_oItem.ParentQuantity != 0)
                            {
                                _oItem.ParentItem = lastItemID;
                                if (_oItem.ParentItem == 0)
                                {
                                    _oItem.ParentQuantity = 0;
                                }
                            }
                            _oItem.ItemClassID = itemClassID;

                            _oItem.SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0);
                            await _itemCommands.InsertICWItemAsync(context, _oItem);

                            arrItemLookupCcode[index] = _oItem.ItemLookupCode;
                            index++;

                            // The ID is read after InsertICWItemAsync and becomes the parent for
                            // the next row.
                            lastItemID = _oItem.ID;

                            await context.EndTransactionAsync();

                        }
                        catch (Exception ex)
                        {
                            arrItemLookupCcode = null;
                            // The context receives the exception before it is rethrown to the
                            // caller.
                            context.Error = ex;
                            throw;
                        }
                    }
                }
                else
                {
                    // An unticked row breaks the parent chain for the row that follows it.
                    lastItemID = 0;
                }
            }

            return arrItemLookupCcode;
        }

        /// <summary>
        /// This controller does not support selecting a record from the parent grid; a call throws
        /// NotSupportedException.
        /// </summary>
        void IParentGridManipulator.SelectRecordWithID(object currentRecordId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Creating a data context for a parent-grid row is not supported either, and a call throws
        /// NotSupportedException.
        /// </summary>
        DetailContext IParentGridManipulator.GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            throw new NotSupportedException();
        }

    }
}

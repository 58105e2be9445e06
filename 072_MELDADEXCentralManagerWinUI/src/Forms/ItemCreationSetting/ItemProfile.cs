/*
 * Manages item profiles stored in MELDADEX_ICW_Profile for a form and hands all SQL to
 * ItemProfileFactory.Instance. The profile being edited is kept in current: InitRec replaces it
 * with a fresh record and Load replaces it with a loaded one. Save and Delete each open their own
 * connection from Global.ConnectionString and run in their own transaction. Save first turns the
 * profile into a Hashtable of column values, then tries an update and falls back to an insert.
 * DataSource returns the profile list for display.
 */
using System;
using System.Collections.Generic;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.RMSPOP.Common;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    /// <summary>
    /// Holds the profile being edited in current, and saves or deletes profiles in
    /// MELDADEX_ICW_Profile, each in its own transaction.
    /// </summary>
    public class ItemProfile : boBase
    {
        /// <summary>
        /// Filled only by Add; _ItemProfile and _Count track the last profile added and how many
        /// Add calls were made.
        /// </summary>
        private List<borItemProfile> _itemProfiles;
        private borItemProfile _ItemProfile;
        private int _Count;
        /// <summary>
        /// Maps column names to values; AddItemProfileDetails builds it and the factory's update
        /// and insert in Save read it. It is rebuilt on every Save.
        /// </summary>
        private Hashtable hsItemProfile;
        private borItemProfile _co;

        public ItemProfile()
        {
            _itemProfiles = new List<borItemProfile>();
        }

        public borItemProfile current
        {
            get { return _co; }
            set { _co = value; }
        }

        public bool InitRec()
        {
            // New profiles start with a creation quantity of 1.
            _co = new borItemProfile();
            _co.CreateQty = 1;
            return true;
        }

        public bool Load(int ID)
        {
            _co = new borItemProfile();
            _co.Load(ID);
            // current ends up pointing at the object's _Current, not necessarily at the instance
            // just created.
            current = _co._Current;
            return true;
        }

        public borItemProfile Add(borItemProfile borItemProfile)
        {
            _Count++;
            // The key is the string form of the profile added before this one, so it depends on
            // call order. On the first Add, _ItemProfile is still null.
            borItemProfile.Key = Convert.ToString(_ItemProfile);
            _itemProfiles.Add(borItemProfile);
            _ItemProfile = borItemProfile;
            return _ItemProfile;
        }

        public DataSet DataSource()
        {
            // The connection is disposed when the using block ends, so the returned DataSet has to
            // be usable without it.
            using (SqlConnection cnn = new SqlConnection(Global.ConnectionString))
            {
                cnn.Open();
                return ItemProfileFactory.Instance.GetItemProfileList(cnn);
            }
        }

        public bool Save(borItemProfile borItemProfile)
        {
            bool result = false;
            using (SqlConnection cnn = new SqlConnection(Global.ConnectionString))
            {
                SqlTransaction tran = null;
                cnn.Open();
                try
                {
                    tran = cnn.BeginTransaction();

                    // A nonzero count for the same Code, checked with the profile's own ID, aborts
                    // the save with a ValidationException before anything is written. The catch
                    // below then rolls back.
                    if (ItemProfileFactory.Instance.CheckTableCode("MELDADEX_ICW_Profile", "Code", borItemProfile.Code, cnn, tran, borItemProfile.ID) != 0)
                    {
                        throw new ValidationException(string.Format(AppResource.ITEMPROFILE_CODE_DUPLICATE, borItemProfile.Code), null);
                    }

                    AddItemProfileDetails(borItemProfile);

                    // An update that affects zero rows means the profile is not stored yet. The
                    // insert's return value becomes the profile's ID, so a new profile gets its ID
                    // only here.
                    if (ItemProfileFactory.Instance.UpdateItemProfile(tran, hsItemProfile) == 0)
                    {
                        borItemProfile.ID = ItemProfileFactory.Instance.InsertItemProfile(tran, hsItemProfile);
                    }

                    // The reloads below run after the commit, outside the transaction, on the same
                    // connection, which is still open.
                    tran.Commit();

                    // database collect current insert data
                    ItemProfileFactory.Instance.SelectItemProfile(cnn, borItemProfile.ID);

                    // database get order data collection
                    ItemProfileFactory.Instance.GetItemProfileList(cnn);

                    borItemProfile.Load(0);

                    cnn.Close();

                    result = true;
                }
                catch (Exception ex)
                {
                    // tran is null only if BeginTransaction failed. The exception is rethrown so
                    // the caller sees the failure.
                    if (tran != null) tran.Rollback();
                    cnn.Close();
                    throw ex;
                }

                return result;
            }
        }

        private void AddItemProfileDetails(borItemProfile borItemProfile)
        {
            hsItemProfile = new Hashtable();
            hsItemProfile["ID"] = borItemProfile.ID;
            hsItemProfile["Code"] = borItemProfile.Code;
            hsItemProfile["Description"] = borItemProfile.Description;
            hsItemProfile["CreateMode"] = borItemProfile.CreateMode;
            hsItemProfile["UseAttributes"] = borItemProfile.UseAttributes;
            hsItemProfile["UserFields"] = borItemProfile.UserFields;
            hsItemProfile["SeqNoInMatrix"] = borItemProfile.SeqNoInMatrix;
            hsItemProfile["CreateQty"] = borItemProfile.CreateQty;
            hsItemProfile["MatrixTitleID1"] = borItemProfile.MatrixTitleID1;
            hsItemProfile["MatrixTitleID2"] = borItemProfile.MatrixTitleID2;
            hsItemProfile["MatrixTitleID3"] = borItemProfile.MatrixTitleID3;
            hsItemProfile["ItemLookupCodeMask"] = borItemProfile.ItemLookupCodeMask;
            hsItemProfile["DescriptionMask"] = borItemProfile.DescriptionMask;
            hsItemProfile["ExtendedDescriptionMask"] = borItemProfile.ExtendedDescriptionMask;
            hsItemProfile["BinLocationMask"] = borItemProfile.BinLocationMask;
            hsItemProfile["SubDescription1Mask"] = borItemProfile.SubDescription1Mask;
            hsItemProfile["SubDescription2Mask"] = borItemProfile.SubDescription2Mask;
            hsItemProfile["SubDescription3Mask"] = borItemProfile.SubDescription3Mask;
            hsItemProfile["LinkedDescriptionMask"] = borItemProfile.LinkedDescriptionMask;
            hsItemProfile["LinkedLookupCodeMask"] = borItemProfile.LinkedLookupCodeMask;
            hsItemProfile["CostFormula"] = borItemProfile.CostFormula;
            hsItemProfile["ReplacementCostFormula"] = borItemProfile.ReplacementCostFormula;
            hsItemProfile["PriceFormula"] = borItemProfile.PriceFormula;
            hsItemProfile["PriceAFormula"] = borItemProfile.PriceAFormula;
            hsItemProfile["PriceBFormula"] = borItemProfile.PriceBFormula;
            hsItemProfile["PriceCFormula"] = borItemProfile.PriceCFormula;
            hsItemProfile["FormulaOrder"] = borItemProfile.FormulaOrder;
            hsItemProfile["ItemTaxID"] = borItemProfile.ItemTaxID;
            hsItemProfile["ItemBarcodeFormat"] = borItemProfile.ItemBarcodeFormat;
            hsItemProfile["SupplierTaxRate"] = borItemProfile.SupplierTaxRate;
        }

        /// <summary>
        /// Unlike Save, failures are swallowed after the rollback and reported only as a false
        /// return.
        /// </summary>
        public bool Delete(int ID)
        {
            bool result = false;
            SqlTransaction tran = null;
            using (SqlConnection cnn = new SqlConnection(Global.ConnectionString))
            {
                cnn.Open();
                try
                {
                    tran = cnn.BeginTransaction();
                    ItemProfileFactory.Instance.DeleteItemProfile(tran, ID);
                    tran.Commit();
                    cnn.Close();
                    result = true;
                }
                catch (Exception)
                {
                    if (tran != null) tran.Rollback();
                }
            }

            return result;
        }

        public override DataSet GetSchema()
        {
            return null;
        }

    }
}

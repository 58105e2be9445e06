using Microsoft.CSharp.RuntimeBinder;
using MELDADEX.Central.Communication.Apps;
using MELDADEX.Central.Communication.Mapping;
using MELDADEX.Central.Communication.Services;
using MELDADEX.Central.Communication.Services.Base;
using MELDADEX.Central.Communication.Services.WCF;
using MELDADEX.Central.Communication.Servives.REST;
using MELDADEX.Central.Communication.Shared;
using MELDADEX.Central.Communication.Shared.Base;
using MELDADEX.Central.Communication.Shared.Crypto;
using MELDADEX.Central.Communication.Shared.Data;
using MELDADEX.Central.Communication.Shared.Services;
using MELDADEX.Central.Communication.Shared.WCF;
using MELDADEX.Central.Communication.Shared.WCF.Central.CentralWCF;
using MELDADEX.Central.Communication.Shared.WCF.Central.CentralWCF.v7_0;
using MELDADEX.Central.Core.Cache;
using MELDADEX.Central.Core.Configuration;
using MELDADEX.Central.Core.Jobs;
using MELDADEX.Central.Data.Models;
using MELDADEX.Central.Data.Modules.Base;
using MELDADEX.CentralCommunication.Services.Shared;
using MELDADEX.CentralCommunication.Services.Shared.Communication;
using MELDADEX.CentralCommunication.Services.Shared.Communication.Base;
using MELDADEX.CentralCommunication.Services.Shared.Communication.v7_0;
using MELDADEX.CentralCommunication.Services.Shared.Services;
using MELDADEX.Communication.Core.Localization;
using MELDADEX.Communication.Core.Models.Base;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Communication.Core.Models.POD;
using MELDADEX.Communication.Core.Models.POS;
using MELDADEX.Communication.Core.Models.POS.COMBO;
using MELDADEX.Communication.Core.Models.POS.LibraryProduct;
using MELDADEX.Communication.Core.Models.POS.Return.v7_2;
using MELDADEX.Communication.Core.Utilities;
using MELDADEX.Communication.Core.Utilities.Base;
using MELDADEX.E_Journal.ReportManager;
using MELDADEX.PlatformService;
using MELDADEX.SyncClientHelper.Enums;
using MELDADEX.SyncClientHelper.Exceptions;
using MELDADEX.SyncClientHelper.Helpers;
using MELDADEX.SyncClientHelper.Helpers.Cache;
using MELDADEX.SyncClientHelper.Managers;
using MELDADEX.SyncClientHelper.Managers.Base;
using MELDADEX.SyncClientHelper.Managers.v7_0.POS;
using MELDADEX.SyncClientHelper.Managers.v7_2.POS;
using MELDADEX.SyncClientHelper.Managers.v7_4.POS;
using MELDADEX.SyncClientHelper.Models;
using MELDADEX.SyncClientHelper.Models.Base;
using MELDADEX.SyncClientHelper.Models.Events;
using MELDADEX.SyncClientHelper.Models.JobResultMessages;
using MELDADEX.SyncClientHelper.Models.Office;
using MELDADEX.SyncClientHelper.Models.POD;
using MELDADEX.SyncClientHelper.Models.POD.POD_Confirmation;
using MELDADEX.SyncClientHelper.Models.POD.POD_Order;
using MELDADEX.SyncClientHelper.Models.POD.POD_Warehouse;
using MELDADEX.SyncClientHelper.Models.POS;
using MELDADEX.SyncClientHelper.Models.POS.Return;
using MELDADEX.SyncClientHelper.Processors;
using MELDADEX.SyncClientHelper.Processors.Office.AccountCategory;
using MELDADEX.SyncClientHelper.Processors.Office.Adjustment;
using MELDADEX.SyncClientHelper.Processors.Office.Categories;
using MELDADEX.SyncClientHelper.Processors.Office.Company;
using MELDADEX.SyncClientHelper.Processors.Office.Currency;
using MELDADEX.SyncClientHelper.Processors.Office.DocumentType;
using MELDADEX.SyncClientHelper.Processors.Office.Inventory;
using MELDADEX.SyncClientHelper.Processors.Office.Invoice;
using MELDADEX.SyncClientHelper.Processors.Office.Item;
using MELDADEX.SyncClientHelper.Processors.Office.LibraryProducts;
using MELDADEX.SyncClientHelper.Processors.Office.Manufacturer;
using MELDADEX.SyncClientHelper.Processors.Office.ModifierGroup;
using MELDADEX.SyncClientHelper.Processors.Office.Modiifers;
using MELDADEX.SyncClientHelper.Processors.Office.Modiifers.Brands;
using MELDADEX.SyncClientHelper.Processors.Office.OfflineCreditCardTransaction;
using MELDADEX.SyncClientHelper.Processors.Office.Order;
using MELDADEX.SyncClientHelper.Processors.Office.Payment;
using MELDADEX.SyncClientHelper.Processors.Office.PaymentType;
using MELDADEX.SyncClientHelper.Processors.Office.RawMaterial;
using MELDADEX.SyncClientHelper.Processors.Office.Receipt;
using MELDADEX.SyncClientHelper.Processors.Office.RetailCustomer;
using MELDADEX.SyncClientHelper.Processors.Office.RetailDiscount;
using MELDADEX.SyncClientHelper.Processors.Office.Statement;
using MELDADEX.SyncClientHelper.Processors.Office.Stock;
using MELDADEX.SyncClientHelper.Processors.Office.Store;
using MELDADEX.SyncClientHelper.Processors.Office.Supplier;
using MELDADEX.SyncClientHelper.Processors.Office.Tax;
using MELDADEX.SyncClientHelper.Processors.Office.TransactionSequence;
using MELDADEX.SyncClientHelper.Processors.Office.Vouchers;
using MELDADEX.SyncClientHelper.Processors.POD.POD_Confirmation;
using MELDADEX.SyncClientHelper.Processors.POD.POD_Order;
using MELDADEX.SyncClientHelper.Processors.POD.POD_Order.OrderEntry;
using MELDADEX.SyncClientHelper.Processors.POD.POD_Warehouse;
using MELDADEX.SyncClientHelper.Processors.POS.AccountCategory;
using MELDADEX.SyncClientHelper.Processors.POS.Adjustment;
using MELDADEX.SyncClientHelper.Processors.POS.Category;
using MELDADEX.SyncClientHelper.Processors.POS.Cost;
using MELDADEX.SyncClientHelper.Processors.POS.Customer;
using MELDADEX.SyncClientHelper.Processors.POS.Discount;
using MELDADEX.SyncClientHelper.Processors.POS.Discount.BrandDiscount;
using MELDADEX.SyncClientHelper.Processors.POS.Discount.ItemDiscount;
using MELDADEX.SyncClientHelper.Processors.POS.Discount.MixMatchDiscount;
using MELDADEX.SyncClientHelper.Processors.POS.Employee;
using MELDADEX.SyncClientHelper.Processors.POS.GiftCard;
using MELDADEX.SyncClientHelper.Processors.POS.Impex;
using MELDADEX.SyncClientHelper.Processors.POS.Inventory;
using MELDADEX.SyncClientHelper.Processors.POS.Item;
using MELDADEX.SyncClientHelper.Processors.POS.ItemCombo;
using MELDADEX.SyncClientHelper.Processors.POS.LibraryProducts;
using MELDADEX.SyncClientHelper.Processors.POS.Modifier;
using MELDADEX.SyncClientHelper.Processors.POS.ModifierGroup;
using MELDADEX.SyncClientHelper.Processors.POS.Offline;
using MELDADEX.SyncClientHelper.Processors.POS.Order;
using MELDADEX.SyncClientHelper.Processors.POS.OrderEntries;
using MELDADEX.SyncClientHelper.Processors.POS.OrderEntryModifiers;
using MELDADEX.SyncClientHelper.Processors.POS.OrderEntryPayment;
using MELDADEX.SyncClientHelper.Processors.POS.PaymentType;
using MELDADEX.SyncClientHelper.Processors.POS.POD;
using MELDADEX.SyncClientHelper.Processors.POS.Pricing;
using MELDADEX.SyncClientHelper.Processors.POS.RawMaterial;
using MELDADEX.SyncClientHelper.Processors.POS.Reports;
using MELDADEX.SyncClientHelper.Processors.POS.Return;
using MELDADEX.SyncClientHelper.Processors.POS.ReturnReplacement;
using MELDADEX.SyncClientHelper.Processors.POS.Statement;
using MELDADEX.SyncClientHelper.Processors.POS.Stock;
using MELDADEX.SyncClientHelper.Processors.POS.Stock_Transfer;
using MELDADEX.SyncClientHelper.Processors.POS.Table;
using MELDADEX.SyncClientHelper.Processors.POS.TSU;
using MELDADEX.SyncClientHelper.Processors.POS.Unit;
using MELDADEX.SyncClientHelper.Processors.POS.User;
using MELDADEX.SyncClientHelper.Processors.POS.User.CRM_USSD;
using MELDADEX.SyncClientHelper.Processors.POS.Vendor;
using MELDADEX.SyncClientHelper.Processors.POS.V_Punchh;
using MELDADEX.SyncClientHelper.Processors.POS.Voucher;
using MELDADEX.SyncClientHelper.Processors.POS.Webself.v7_0;
using MELDADEX.SyncClientHelper.Processors.POS.Webself.v7_4;
using MELDADEX.SyncClientHelper.Processors.POS.Webself.WebselfSetup;
using MELDADEX.SyncClientHelper.Processors.StockForecasting;
using MELDADEX.SyncClientHelper.Processors.StockForecasting.StockForecastItem;
using MELDADEX.SyncClientHelper.Processors.StockForecasting.StockForecastStore;
using MELDADEX.SyncClientHelper.Processors.StockForecasting.StockForecastWeek;
using MELDADEX.SyncClientHelper.Processors.StockForecasting.StockForecastYear;
using MELDADEX.SyncClientHelper.Resources;
using MELDADEX.SyncClientHelper.Security;
using MELDADEX.SyncClientHelper.Services;
using MELDADEX.SyncClientHelper.Services.General_Hook_Event_System;
using MELDADEX.SyncClientHelper.Services.General_Hook_Event_System.Base;
using MELDADEX.SyncClientHelper.Services.General_Hook_Event_System.Enums;
using MELDADEX.SyncClientHelper.Services.General_Hook_Event_System.Events;
using MELDADEX.SyncClientHelper.System_Task_Scheduler;
using MELDADEX.SyncClientHelper.Utilities;
using MELDADEX.SyncClientHelper.WCF;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace MELDADEX.SyncClientHelper
{
    /// <summary>
    /// Main Sync Client class holding main methods that uploads and download all data to or from the office
    /// </summary>
    public partial class SyncClientHelper : IDisposable
    {
        #region Methods
        /// <summary>
        /// Update POD OrderEntry Job with ORDER ID and ORDER ENTRY ID and also Store ID.
        /// This is specifically coded to solve the issue of all data not being uploaded together but separate,
        /// this is so that we can catch any pod order entry that is failing to upload and then delay uploading
        /// to office with POD Order and Pod Order Entries together
        /// </summary>
        /// <param name="podOrderEntryUpdateJob"></param>
        /// <param name="orderEntry"></param>
        /// <returns></returns>
        private static Job UpdateJob_POD_OrderEntry(Job podOrderEntryUpdateJob,
            EntryInfo orderEntry,
            JobOperation operation,
            dynamic new_podOrderEntryId = null,
            dynamic new_podOrderId = null,
            dynamic newOrderEntryId = null,
            int newStoreID = 0,
            int jobExecuteDestination = 0,
            bool isDestinationCreated = false)
        {
            // Missing values fall back to the order entry's own data. Null means "not supplied"
            // for the dynamic ids, and 0 means the same for the store.
            if (newOrderEntryId == null)
            {
                newOrderEntryId = orderEntry.RmsID;
            }

            // Because 0 means "not supplied", an explicit store ID of 0 cannot be passed. It is
            // replaced by orderEntry.StoreID.
            if (newStoreID == 0)
            {
                newStoreID = orderEntry.StoreID;
            }

            if (new_podOrderId == null)
            {
                new_podOrderId = orderEntry.OrderID;
            }

            // This starting value is always overwritten by one of the two branches below.
            Guid syncGuid = Guid.Empty;
            if (new_podOrderEntryId == null)
            {
                //On the first insert, This is used to create a similar value as Destination's Id, 
                //meaning - if destination crated as "ID of -516+", destination object will be "-516+".
                new_podOrderEntryId = orderEntry.ID;
                // On the first insert the sync guid is derived from the entry's own ID, keyed by
                // table POD_OrderEntry and column ID.
                syncGuid = SyncGuidHelpers.GetSyncGuidFromId("POD_OrderEntry", "ID", new_podOrderEntryId);
            }
            else
            {
                // A caller-supplied entry id must hold a Guid here, because the dynamic conversion
                // to Guid fails at runtime for any other type. Only the default path above can
                // leave an int in new_podOrderEntryId.
                syncGuid = new_podOrderEntryId;
            }
            // SyncGuid is written in Guid.ToString() form, 36 characters with hyphens, and only if
            // the job already has that field.
            Field syncGuidField = podOrderEntryUpdateJob.Fields.FirstOrDefault(o => o.Name.Equals("SyncGuid", StringComparison.OrdinalIgnoreCase));
            if (syncGuidField != null)
            {
                syncGuidField.Value = syncGuid.ToString();
            }
            Field podOrderEntryId = podOrderEntryUpdateJob.Fields.FirstOrDefault(o => o.Name.Equals("ID", StringComparison.OrdinalIgnoreCase));
            ForeignField podOrderId = podOrderEntryUpdateJob.ForeignFields.FirstOrDefault(o => o.Name.Equals("OrderId", StringComparison.OrdinalIgnoreCase));
            ForeignField uploadOrderEntryID = podOrderEntryUpdateJob.ForeignFields.FirstOrDefault(o => o.Name.Equals("RmsID", StringComparison.OrdinalIgnoreCase));
            // The IDs are only rewritten when ID, OrderId and RmsID are all present. If any one is
            // missing, none of them are touched, while SyncGuid and StoreID are still set.
            if (podOrderEntryId != null && podOrderId != null && uploadOrderEntryID != null)
            {
                // The int case is the local numeric ID taken from orderEntry.ID above. All three
                // ids are then written as plain numbers with no lookup.
                if (new_podOrderEntryId is int)
                {
                    podOrderEntryId.Value = Convert.ToString(new_podOrderEntryId);
                    podOrderId.Value = Convert.ToString(new_podOrderId);
                    uploadOrderEntryID.Value = Convert.ToString(newOrderEntryId);
                }
                else
                {
                    // Negated IDs mark a line whose order does not yet exist at the destination.
                    // For example, ID 516, OrderID 42 and RmsID 7 are written as "-516", "-42" and
                    // "-7". An ID of 0 stays "0" after negation and so carries no such mark.
                    if (jobExecuteDestination == 0 && isDestinationCreated == false)
                    {
                        podOrderEntryId.Value = Convert.ToString(orderEntry.ID * -1);
                        podOrderId.Value = Convert.ToString(orderEntry.OrderID * -1);
                        uploadOrderEntryID.Value = Convert.ToString(orderEntry.RmsID * -1);
                    }
                    else
                    {
                        // Once the order exists at the destination, OrderId is no longer sent as a
                        // number. It is re-linked by looking up POD_Order.SyncGuid and taking that
                        // row's ID, so new_podOrderId must hold the parent order's SyncGuid text
                        // for the UniqueIdentifier lookup.
                        podOrderEntryUpdateJob.ForeignFields.Remove(podOrderId);
                        podOrderEntryUpdateJob.ForeignFields.Add(new ForeignField()
                        {
                            Name = "OrderId",
                            Value = Convert.ToString(new_podOrderId),
                            ReferenceTable = "POD_Order",
                            ReferenceColumn = "SyncGuid",
                            ReferenceReturn = "ID",
                            Type = SqlDbType.UniqueIdentifier
                        });
                        // RmsID is always dropped in this branch and is only re-added when
                        // newOrderEntryId is a Guid. Any other value leaves the job with no RmsID
                        // foreign field at all.
                        podOrderEntryUpdateJob.ForeignFields.Remove(uploadOrderEntryID);
                        if (newOrderEntryId is Guid)
                        {
                            podOrderEntryUpdateJob.ForeignFields.Add(new ForeignField()
                            {
                                Name = "RmsID",
                                Value = Convert.ToString(newOrderEntryId),
                                ReferenceTable = "PurchaseOrderEntry",
                                ReferenceColumn = "SyncGuid",
                                ReferenceReturn = "ID",
                                Type = SqlDbType.UniqueIdentifier
                            });
                        }
                    }
                }
            }
            // StoreID is set on every path, whichever ID branch ran, as long as the job has the
            // field.
            Field destinationStoreID = podOrderEntryUpdateJob.Fields.FirstOrDefault(o => o.Name.Equals("StoreID", StringComparison.OrdinalIgnoreCase));
            if (destinationStoreID != null)
            {
                destinationStoreID.Value = newStoreID.ToString();
            }
            // The same job instance is returned after being changed in place.
            return podOrderEntryUpdateJob;
        }
        #endregion
    }
}

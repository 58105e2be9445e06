/*
 * Builds and queues one Central sync package for a posted order. It gathers the order, its
 * history, entries, tender entries, one tender-totals row per tender and the current batch into a
 * single InsertOrUpdate job from the V2 Order rule file. When Transaction_IsRecbraneNiader is set,
 * it adds a job for each order entry that no transaction item points to, then requests a recall
 * package for the history's transaction number. OrderRecall transactions with a non-zero history
 * transaction number also request that recall package. The module is reached through a lazily
 * created shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.FlashBridge.Components;


namespace MELDADEX.Central.POS.Extension.Transaction.Modules
{
    internal class Order : MELDEZODataModuleBase
    {
        private static Order instance;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static Order Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Order();
                }
                return instance;
            }
        }

        public void GenerateOrderPostedPackage(IOrder order, ITransaction transaction)
        {
            if (order == null)
            {
                // A null order produces no package.
                return;
            }
            // Objects are passed to the generator in this order: order, history, entries, tender
            // entries, tender totals, then the current batch.
            var objects = new List<object>
                      {
                          order
                      };
            var orderHistory = transaction.OrderHistory_GetByOrderID(order.ID);
            if (orderHistory != null)
            {
                objects.Add(orderHistory);
            }
            foreach (var orderEntry in order.OrderEntryCollection)
            {
                objects.Add(orderEntry);
            }

            // Keyed by TenderID, so each tender contributes at most one totals row, however many
            // entries use it.
            var tenderTotalCollection = new Dictionary<int, ITenderTotals>();

            // Tender entries and totals are only gathered when an order history exists.
            if (orderHistory != null)
            foreach (ITenderEntry tenderEntry in this.Transaction.TenderEntry_GetCollectionByOrderHistoryID(orderHistory.ID))
            {
                objects.Add(tenderEntry);
                // Generate TenderTotals sync data

                if (!tenderTotalCollection.Keys.Contains(tenderEntry.TenderID) && tenderEntry.Amount != decimal.Zero)
                {
                    var tenderTotal = transaction.TenderTotals_GetByBatchNumberAndTenderId(tenderEntry.BatchNumber, tenderEntry.TenderID);
                    if (tenderTotal != null)
                    {
                        tenderTotalCollection[tenderEntry.TenderID] = tenderTotal;
                    }
                } 
            }

            objects.AddRange(tenderTotalCollection.Values);
            
            // The current batch is added whether or not any tenders were found.
            objects.Add(transaction.BatchCurrent);

            SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
            using (var connection = RHSqlConnectionHelper.CreateSqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
            {
                connection.Open();
                using (var bo = new MELDEZOClientJobGenerator(connection))
                {
                    // The parsed rule file is cloned for the job, and the unmodified copy is still
                    // read below for the OrderEntry template and the prerequisite lookup.
                    var rulefile = MELDADEX.Communication.Core.Models.BusinessObject.ProcessRuleFile(@"Extensions\MELDADEX Central\RuleFiles\V2\Order.xml");
                    var orderBO = rulefile.Clone() as MELDADEX.Communication.Core.Models.BusinessObject;
                    orderBO = bo.GenerateJob(orderBO, MELDADEX.Communication.Core.Models.Enums.JobOperation.InsertOrUpdate, MELDADEXFlashBridge.Instance.OriginalSource, objects.ToArray());
                    orderBO.Name = string.Format("Order (ID: {0})", order.ID);
                    orderBO.ModuleName = CentralController.Modulename;


					if (transaction.Transaction_IsRecbraneNiader)
					{
						var tgh = Guid.NewGuid();
						// Extra entry jobs are only added when the generator produced jobs to
						// append to.
						if (orderBO.Jobs != null && orderBO.Jobs.Any())
						{
							var orderEntryTemplate = rulefile.JobTemplates.FirstOrDefault(o => o.Name == "OrderEntry");
							if (orderEntryTemplate != null)
							{
								// The sync key field and the ItemID foreign field are copied from
								// the OrderEntry template into each extra job.
								var syncField = orderEntryTemplate.Fields.FirstOrDefault(o => o.IsSyncKey);
								var itemField = orderEntryTemplate.ForeignFields.FirstOrDefault(o => o.Name == "ItemID");
                                if (syncField != null)
                                {
                                    // Picks entries that no transaction item references; for
                                    // example, with entries 10 and 11 and items pointing only to
                                    // 10, only entry 11 gets a job.
                                    foreach (var oe in this.Transaction.OrderEntryCollection.Where(o => this.Transaction.TransactionItemCollection.All(i => i.OrderEntryID != o.ID)))
                                    {
                                        var orderEntryJob = new MELDADEX.Communication.Core.Models.Jobs.Job()
                                        {
                                            Name = "Delete Order Entry",
                                            Table = orderEntryTemplate.Table,
                                            Fields = new MELDADEX.Communication.Core.Models.Field.FieldCollection(),
                                            Operation = MELDADEX.Communication.Core.Models.Enums.JobOperation.InsertIfMissing,
                                            ForeignFields = new MELDADEX.Communication.Core.Models.Field.ForeignFieldCollection()
                                        };

                                        // The field is cloned so that setting the entry's sync
                                        // guid does not change the template.
                                        var f = syncField.Clone() as MELDADEX.Communication.Core.Models.Field.Field;
                                        f.Value = oe.GetSyncGuid().ToString();
                                        orderEntryJob.Fields.Add(f);

                                        if (oe.Item != null)
                                        {
                                            // The ItemID foreign field carries the item's sync
                                            // guid so the item can be resolved on the receiving
                                            // side.
                                            var ff = itemField.Clone() as MELDADEX.Communication.Core.Models.Field.ForeignField;

                                            ff.Value = oe.Item.SyncGuid.ToString();
                                            orderEntryJob.ForeignFields.Add(ff);

                                            // Prerequisites are computed while the operation is
                                            // still InsertIfMissing, and only then is it switched
                                            // to Delete. An entry without an item keeps
                                            // InsertIfMissing and has no foreign field.
                                            orderBO.Jobs.AddRange(bo.GetPrerequisiteJobs(orderEntryJob, rulefile, MELDADEXFlashBridge.Instance.OriginalSource));

                                            orderEntryJob.Operation = MELDADEX.Communication.Core.Models.Enums.JobOperation.Delete;

                                        }

                                        // Each extra job is appended after any prerequisites added
                                        // for it.
                                        orderBO.Jobs.Add(orderEntryJob);

                                    }
                                }
							}

							// Requests the recall package for the history's transaction number
							// once the entry jobs are built.
							Modules.Transaction.Instance.GenerateRecallTransactionDataPackage(orderHistory.TransactionNumber);
						}
					}
					else if (transaction.Transaction_TransactionType == TransactionType.OrderRecall && orderHistory != null &&
						orderHistory.TransactionNumber != 0)
					{
						Modules.Transaction.Instance.GenerateRecallTransactionDataPackage(orderHistory.TransactionNumber);
					}

                    // Queued with AddJobToHolder rather than the Sync variant used by the other
                    // modules.
                    MELDADEXFlashBridge.Instance.AddJobToHolder(orderBO, MELDADEX.Communication.Core.Models.Destination.Central);

                }
            }
        }

    }
}

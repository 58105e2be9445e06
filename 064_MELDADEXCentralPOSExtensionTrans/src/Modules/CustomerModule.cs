/*
 * Sends customer records to the global catalog and pulls a customer stored centrally into the
 * local database. Updates depend on shared state: UpdateCurrentCustomer snapshots the sync guids
 * of the customer's aliases. InsertOrUpdate later turns every snapshot alias no longer present
 * into a delete job in the same package. The download path fetches the full customer over REST,
 * runs the generated SQL in one local transaction, posts the store-group update, then reads the
 * stored row back.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Utilities;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Central.POS.Extension.Transaction.Models;
using MELDADEX.Communication.Core.Generators;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Jobs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelneRia.POS.Core.BaseDialogs;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using System.Windows;

namespace MELDADEX.Central.POS.Extension.Transaction.Modules
{
	internal class CustomerModule : MELDEZODataModuleBase
	{
		static private CustomerModule instance;
		static public CustomerModule Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new CustomerModule();
				}

				return instance;
			}
		}

		public void InsertOrUpdate(ICustomer customer, bool isInsert)
		{
			SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
			List<object> models = new List<object>()
			{
				customer
			};

			// Inserting an AR customer uses Merge, a plain insert uses Insert, and any non-insert
			// uses Update.
			JobOperation operation = (isInsert)
				? (customer.IsARCustomer ? JobOperation.Merge : JobOperation.Insert)
			    : JobOperation.Update;

			// With the snapshot dropped on insert, no alias delete jobs are produced.
			if (isInsert)
			{
				currentAliasSyncGuids.Clear();
			}

			if (customer.CustomerAliasCollection != null && customer.CustomerAliasCollection.Count > 0)
			{
				models.AddRange(customer.CustomerAliasCollection);
				// Each alias still on the customer is struck from the snapshot. Example: snapshot
				// {A, B, C} and current aliases {A, C, D} leave {B}, which becomes one delete job;
				// D travels in the main job.
				foreach (Guid currentAliasSyncGuid in customer.CustomerAliasCollection.Select(o => o.GetSyncGuid()))
				{
					if (currentAliasSyncGuids.Contains(currentAliasSyncGuid))
					{
						currentAliasSyncGuids.Remove(currentAliasSyncGuid);
					}
				}
			}

			if(customer.ShippingAddressCollection != null && customer.ShippingAddressCollection.Count > 0)
			{
				// Shipping addresses are set to store 0 and linked to this customer's ID before
				// they are packaged.
				foreach (IShippingAddress shippingAddress in customer.ShippingAddressCollection)
				{
					shippingAddress.StoreID = 0;
					shippingAddress.CustomerID = customer.ID;
				}
				models.AddRange(customer.ShippingAddressCollection);
			}

			using (SqlConnection con = RHSqlConnectionHelper.CreateSqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
			{
				con.Open();
				using (MELDEZOClientJobGenerator jobGen = new MELDEZOClientJobGenerator(con))
				{
					string ruleFile = "Extensions\\MELDADEX Central\\RuleFiles" + "\\V2" + "\\Customer.xml";
					var bo = jobGen.GenerateJob(ruleFile, operation, MELDADEXFlashBridge.Instance.OriginalSource, models.ToArray());
					// The aliases left in the list are sent in the same package as deletes, each
					// named by its sync guid.
					var aliasTemplate = JobTemplate.Load(ruleFile).First(o => o.Table == "CustomerAlias");
					foreach (Guid removedAliasSyncGuid in currentAliasSyncGuids)
					{
						var aliasJob = SqlBOGenerator.BuildJob(aliasTemplate, new Dictionary<string, object> { { JobTemplate.SyncKeyField, removedAliasSyncGuid } }, ForeignKeyHolder.Empty);
						aliasJob.Operation = JobOperation.Delete;
						bo.Jobs.Add(aliasJob);
					}
					bo.Name = "Customer (Account Number: " + customer.AccountNumber + ")";
					bo.ModuleName = CentralController.Modulename;
					MELDADEXFlashBridge.Instance.AddJobToHolderSync(bo, Destination.GlobalCatalog);
				}
			}
		}

		public async Task<ObservableCollection<IBaseCustomer>> AddCentralCustomerToLocalAsync(BaseCustomerModel customer)
		{
			// Stays empty on every early return below; only the final read-back fills it.
			ObservableCollection<IBaseCustomer> customers = new ObservableCollection<IBaseCustomer>();

			var json = await GetFullCustomerBO(customer.SyncGuid);
		
			// A body equal to this resource key, compared case-insensitively, shows a warning and
			// returns without writing anything.
			if (json.ToLower() == ("Resource-REST_CUSTOMER_ONLINE_LOOKUP_MESSAGE").ToLower())
			{
				SelvaRel.Show(
					SelneRia.POS.Resources.Strings.REST_CUSTOMER_ONLINE_LOOKUP_MESSAGE,
					SelneRia.POS.Resources.Strings.GLOBAL_RMHPOS_TITLE,
					MessageBoxButton.OK, MessageBoxImage.Warning, shutDownLoadingView: false);
				
				return customers;
			}
			var errorData = string.Empty;
			try
			{
				using (MELDEZOClientSqlGenerator generator = new MELDEZOClientSqlGenerator())
				{
					bool isCompressed = false;
					if (DataStringHelper.IsCompressed(json))
					{
						isCompressed = true;
						json = DataStringHelper.Decompress(json);
					}

					// errorData holds the text most recently handed to the parser, so the log
					// below shows the payload that failed.
					errorData = json;
					var store = new BusinessObject();
					List<SqlCommand> commands;
					// A compressed payload is read as a wrapper whose Data holds the business
					// object as JSON. If that yields no jobs, the whole decompressed text is
					// parsed as the business object instead.
					if (isCompressed)
					{
						var response = JsonConvert.DeserializeObject<DataRootObject>(json);
						if (response.Data != null)
						{
							var decompressData = response.Data;
							errorData = decompressData;
							store = JsonConvert.DeserializeObject<BusinessObject>(decompressData);
						}
						if(store.Jobs == null || !store.Jobs.Any())
						{
							store = JsonConvert.DeserializeObject<BusinessObject>(json);
						}
					}
					else
					{
						store = JsonConvert.DeserializeObject<BusinessObject>(json);
					}
					commands = generator.GenerateCommand(store);


					using (SqlConnection connection = new SqlConnection(RHSettingsBase.ConnectionString))
					{
						connection.Open();
						// All generated commands run in one transaction that is committed only
						// after the last one succeeds. An exception skips the commit and is logged
						// with the payload.
						using (SqlTransaction transaction = connection.BeginTransaction())
						{
							foreach (var command in commands)
							{
								command.Connection = connection;
								command.Transaction = transaction;

								await command.ExecuteNonQueryAsync();
							}
							transaction.Commit();
						}
					}
				}

			}
			catch (Exception ex)
			{
				LoggingModule.Log("[AddCentralCustomerToLocalAsync error] \n" +
								  "Exception Stack:" + ex + " \n" +
								  "Exception Data: " + errorData + " \n", System.Diagnostics.EventLogEntryType.Information
								 );

				return customers;
			}

			// Posts a compressed JSON body naming this store, the Customer table and the one sync
			// guid to the store-group endpoint. Only HTTP request failures are caught, and they
			// end the method with an empty result.
			try
			{
				JProperty storeObj = new JProperty("store", Transaction.Configuration.StoreID.ToString());
				JProperty tableObj = new JProperty("table", "Customer");
				JProperty syncGuidObj = new JProperty("syncGuids", new[] { customer.SyncGuid.ToString() });
				JObject storeGroupObj = new JObject(storeObj, tableObj, syncGuidObj);
				string compressedString = DataStringHelper.Compress(JsonConvert.SerializeObject(storeGroupObj));

				await ApiConsumerHelper.PostApi("Guids/UpdateStoreGroup/", compressedString);
			}
			catch (HttpRequestException ex)
			{
				LoggingModule.Log(ex);
				return customers;
			}

			// Raised only after both the local write and the store-group post have completed.
			Transaction.OnCustomerEvent_DownloadCompleted(customer.SyncGuid);

			// Reads the row just written back by sync guid; a failure is logged and the empty
			// collection is returned.
			using (SqlConnection con = RHSqlConnectionHelper.CreateSqlConnection(RHSettingsBase.ConnectionString))
			{

				SqlCommand cmd = new SqlCommand("SELECT TOP(1) * FROM [dbo].[Customer] WHERE [SyncGuid]=@syncGuid", con);
				cmd.Parameters.AddWithValue("@syncGuid", customer.SyncGuid);
				try
				{
					con.Open();
					SqlDataReader reader = cmd.ExecuteReader();
					customers = new ObservableCollection<IBaseCustomer>(DataMapping.Map<BaseCustomerModel>(reader));
					con.Close();
				}
				catch (Exception ex)
				{
					LoggingModule.Log(ex);
				}
			}

			return customers;
		}

		/// <summary>
		/// Alias sync guids captured by UpdateCurrentCustomer and consumed by InsertOrUpdate.
		/// </summary>
		private List<Guid> currentAliasSyncGuids = new List<Guid>();
		/// <summary>
		/// Must run before an update is sent; the alias collection is enumerated without a null
		/// check.
		/// </summary>
		public void UpdateCurrentCustomer(ICustomer customer)
		{
			currentAliasSyncGuids.Clear();
			foreach (ICustomerAlias alias in customer.CustomerAliasCollection)
			{
				currentAliasSyncGuids.Add(alias.GetSyncGuid());
			}
		}

		/// <summary>
		/// Returns the raw response body, or an empty string when the request raises
		/// HttpRequestException.
		/// </summary>
		public async Task<string> GetFullCustomerBO(Guid syncGuid)
		{

			try
			{
				var httpMessage = new HttpClient();

				string response = await httpMessage.GetStringAsync(ApplicationContext.RestServerUrl + $"/api/LookupCustomer/GetFullCustomerBySyncGuid/{syncGuid}");

				return response;
			}
			catch (HttpRequestException ex)
			{
				LoggingModule.Log(ex);
				return "";
			}
		}
	}
}

/*
 * Creates or updates an accounts-receivable account for a POS customer through one shared helper
 * instance that holds one remote access context. Instance builds the helper on first read, and
 * RemoteAccessCtx opens a desktop session from the configured connection string on first use,
 * wrapping its access in a remote context that later calls reuse. ExecuteCreateARAccount creates
 * and links a new account when accountId is zero, and otherwise edits the existing account.
 */
using System.Linq;
using MELDADEX.APP.BO;
using MELDADEX.APP.ServiceClient;
using MELDADEX.AR.AddIn;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.BO;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using System;

namespace MELDADEX.Central.POS.Extension.Transaction.Helpers
{
	/// <summary>
	/// This class provides access to the AR Context.
	/// </summary>
	public class ARContextHelper
	{
		private static ARContextHelper _instance;

		private RemoteAccessContext _remoteAccessContext;

		/// <summary>
		/// Set only when the remote context is first built; it supplies the Access object that
		/// context wraps.
		/// </summary>
		private ISessionContext _sessionContext;

		/// <summary>
		/// Gets the Instance of the singleton.
		/// </summary>
		/// <value>
		/// The AR context helper instance.
		/// </value>
		public static ARContextHelper Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ARContextHelper();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Gets the Remote Access context.
		/// </summary>
		/// <value>
		/// The remote access context.
		/// </value>
		public RemoteAccessContext RemoteAccessCtx
		{
			get
			{
				// Both contexts are built together here, so every later read returns the same
				// remote context.
				if (_remoteAccessContext == null)
				{
					_sessionContext = new DesktopContext(RHSettingsBase.ConnectionString, false);
					_remoteAccessContext = new RemoteAccessContext(_sessionContext.Access, new RemoteAccessProxy());
				}
				return _remoteAccessContext;
			}
		}

		/// <summary>
		/// Executes the create ar account.
		/// </summary>
		/// <param name="customer">The customer.</param>
		/// <param name="transaction">The transaction.</param>
		/// <param name="accountId">The account identifier.</param>
		public void ExecuteCreateARAccount(ICustomer customer, ITransaction transaction, int accountId)
		{
			boAccountCreate CreateAccountBO = new boAccountCreate(RemoteAccessCtx);
			// Zero means the customer has no account yet. Any other value is taken as an existing
			// account ID to edit.
			if (accountId == 0)
			{
				recAccountCreate rec = new recAccountCreate
				{
					Address1 = customer.Address,
					Address2 = customer.Address2,
					City = customer.City,
					Company = customer.Company,
					Country = customer.Country,
					EMail = customer.EmailAddress,
					Fax = customer.FaxNumber,
					FirstName = customer.FirstName,
					LastName = customer.LastName,
					Mobile = customer.PhoneNumber,
					Name = string.Format("{0} {1}", customer.FirstName, customer.LastName),
					Number = customer.AccountNumber,
					State = customer.State,
					StoreID = transaction.Configuration.StoreID,
					Title = customer.Title,
					Zip = customer.Zip,
					ID = customer.ID,
					SyncGuid = customer.GetSyncGuid(),
					LinkType = AccountLinkType.ahcCustomer
				};
				// The record carries the customer's fields, the transaction's store and the
				// customer's sync GUID into the new account.
				CreateAccountBO.Init(rec, true);
				var newAcc = CreateAccountBO.InitAccount();
				newAcc.GroupID = CreateAccountBO.CH.Settings.Account.AccountGroup;
				newAcc.StoreID = transaction.Configuration.StoreID;
				newAcc.StatementType = CreateAccountBO.CH.Settings.Account.StatementType;
				// If no group matches the configured group ID, the credit limit, limit check and
				// manager keep whatever InitAccount set.
				lorAccountGroup relatedGroup = CreateAccountBO.CH.Dictionary.AccountGroups.FirstOrDefault((lorAccountGroup ag) => ag.ID == newAcc.GroupID);
				if (relatedGroup != null)
				{
					newAcc.CreditLimit = relatedGroup.CreditLimit;
					newAcc.CreditLimitCheck = relatedGroup.CreditLimitCheck;
					newAcc.ManagerID = relatedGroup.ManagerID;
				}
				CreateAccountBO.Link(newAcc);
				return;
			}

			// The edit path updates only address, phone, city, state, zip, name and company.
			// Email, fax, country and account number are left as they are.
			var borAccountEdit = CreateAccountBO.EditAccount(Convert.ToInt32(accountId));
			borAccountEdit.AddressLine1 = customer.Address;
			borAccountEdit.AddressLine2 = customer.Address2;
			borAccountEdit.AddressPhone = customer.PhoneNumber;
			borAccountEdit.AddressCity = customer.City;
			borAccountEdit.AddressState = customer.State;
			borAccountEdit.AddressZip = customer.Zip;
			// Empty strings are passed for the third and fifth name parts.
			borAccountEdit.SetName(customer.Title, customer.FirstName, string.Empty, customer.LastName, string.Empty);
			borAccountEdit.Company = customer.Company;
			borAccountEdit.Update();
			return;
		}

	}
}

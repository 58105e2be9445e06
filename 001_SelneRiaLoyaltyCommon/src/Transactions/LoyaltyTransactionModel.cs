/*
 * Acts as the loyalty program's data gateway on top of TransactionModelBase: it registers one
 * factory per loyalty and point-of-sale model type, then resolves and caches those factories
 * lazily and forwards lookups, batch queries and point recalculations to them. RegisterComponents
 * installs the factories with ModelHelper.ServiceProvider, and the lazy properties fetch them
 * through ModelHelper.GetFactory. RemoveCustomerPoints combines several queries with base-class
 * delete and commit calls to wipe one customer's points for one program. The Raise methods let
 * outside handlers observe point collection and reward use, and three of them can veto it through
 * the args' Cancel flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Events;
using SelneRia.Loyalty.Common.Factories;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.Loyalty.Common.Transactions
{
  public class LoyaltyTransactionModel : TransactionModelBase
  {
    #region Protected Factories
    /// <summary>
    /// Each factory field below is filled on first access and then reused; because of the 'as'
    /// cast, a registered factory of another type leaves the field null, and the lookup is repeated
    /// on every access.
    /// </summary>
    private ItemFactory itemFactory;
    protected ItemFactory ItemFactory
    {
      get
      {
        if (null == this.itemFactory)
        {
          this.itemFactory = ModelHelper.GetFactory<ItemModel>() as ItemFactory;
        }

        return this.itemFactory;
      }
    }

    /// <summary>
    /// Unlike the item factory, the charge factory is public, so callers can use it directly as
    /// well as through GetChargeCodeById.
    /// </summary>
    private POA_ChargeFactory chargeFactory;
    public POA_ChargeFactory ChargeFactory
    {
      get
      {
        if (null == this.chargeFactory)
        {
          this.chargeFactory = ModelHelper.GetFactory<POA_ChargeModel>() as POA_ChargeFactory;
        }

        return this.chargeFactory;
      }
    }

    public ItemModel GetItemByItemLookupCode(string lookupCode)
    {
      return this.ItemFactory.GetItemByItemLookupCode(lookupCode);
    }

    public string GetItemLookupCodeById(string id)
    {
      return this.ItemFactory.GetItemLookupCodeById(id);
    }

    public string GetChargeCodeById(string id)
    {
      return this.ChargeFactory.GetChargeCodeById(id);
    }

    private LoyaltyBatchFactory loyaltyBatchFactory;
    protected LoyaltyBatchFactory LoyaltyBatchFactory
    {
      get
      {
        if (null == this.loyaltyBatchFactory)
        {
          this.loyaltyBatchFactory = ModelHelper.GetFactory<LoyaltyBatchModel>() as LoyaltyBatchFactory;
        }

        return this.loyaltyBatchFactory;
      }
    }

    public LoyaltyBatchModel GetOpenLoyaltyBatch(Guid loyaltyID, string accountNumber)
    {
      return this.LoyaltyBatchFactory.GetOpenLoyaltyBatch(loyaltyID, accountNumber);
    }

    public LoyaltyBatchModel CreateNewBatch(Guid loyaltyID, string accountNumber)
    {
      return this.LoyaltyBatchFactory.CreateNewBatch(loyaltyID, accountNumber);
    }

    #endregion

    #region Constructor
    /// <summary>
    /// Both flags start true; only this class and derived classes can change them through the
    /// protected setters.
    /// </summary>
    public LoyaltyTransactionModel()
    {
      this.CanUpdatePoint = true;
      this.CanUpdateConfig = true;
    }
    #endregion

    #region Public Virtual Properties

    /// <summary>
    /// These flags are virtual with protected setters, so a subclass may override the getters as
    /// well as assign them.
    /// </summary>
    public virtual bool CanUpdateConfig { get; protected set; }
    public virtual bool CanUpdatePoint { get; protected set; }

    private ConfigurationModel configuration;
    /// <summary>
    /// Loaded once on first read; when no ConfigurationModel exists the null result is not kept, so
    /// each later read queries again until one appears.
    /// </summary>
    public virtual ConfigurationModel Configuration
    {
      get
      {
        if (configuration == null)
          configuration = GetConfiguration();

        return this.configuration;
      }
    }
    #endregion

    #region Public Operation

    private LoyaltyFactory loyaltyFactory;
    protected LoyaltyFactory LoyaltyFactory
    {
      get
      {
        if (null == this.loyaltyFactory)
        {
          this.loyaltyFactory = ModelHelper.GetFactory<LoyaltyModel>() as LoyaltyFactory;
        }

        return this.loyaltyFactory;
      }
    }

    private PointsTotalFactory pointsTotalFactory;
    protected PointsTotalFactory PointsTotalFactory
    {
      get
      {
        if (null == this.pointsTotalFactory)
        {
          this.pointsTotalFactory = ModelHelper.GetFactory<PointsTotalModel>() as PointsTotalFactory;
        }

        return this.pointsTotalFactory;
      }
    }

    private PointsHistoryFactory pointsHistoryFactory;
    protected PointsHistoryFactory PointsHistoryFactory
    {
      get
      {
        if (null == this.pointsHistoryFactory)
        {
          this.pointsHistoryFactory = ModelHelper.GetFactory<PointsHistoryModel>() as PointsHistoryFactory;
        }

        return this.pointsHistoryFactory;
      }
    }

    private PointsHistoryEntryFactory pointsHistoryEntryFactory;
    protected PointsHistoryEntryFactory PointsHistoryEntryFactory
    {
      get
      {
        if (null == this.pointsHistoryEntryFactory)
        {
          this.pointsHistoryEntryFactory = ModelHelper.GetFactory<PointsHistoryEntryModel>() as PointsHistoryEntryFactory;
        }

        return this.pointsHistoryEntryFactory;
      }
    }

    private CustomerFactory customerFactory;
    public CustomerFactory CustomerFactory
    {
      get
      {
        if (null == this.customerFactory)
        {
          this.customerFactory = ModelHelper.GetFactory<CustomerModel>() as CustomerFactory;
        }

        return this.customerFactory;
      }
    }

    private CashierFactory cashierFactory;
    public CashierFactory CashierFactory
    {
      get
      {
        if (null == this.cashierFactory)
        {
          this.cashierFactory = ModelHelper.GetFactory<CashierModel>() as CashierFactory;
        }

        return this.cashierFactory;
      }
    }

	  private CollectionScheduleFactory collectionScheduleFactory;

	  public CollectionScheduleFactory CollectionScheduleFactory
	  {
		  get
		  {
			  if (collectionScheduleFactory == null)
			  {
				  collectionScheduleFactory = ModelHelper.GetFactory<CollectionScheduleModel>() as CollectionScheduleFactory;
			  }
			  return collectionScheduleFactory;
		  }
	  }

    /// <summary>
    /// Public entry to the virtual registration step, so derived classes override
    /// OnRegisterComponents while callers come in here.
    /// </summary>
    public void RegisterComponents()
    {
      this.OnRegisterComponents();
    }

    public void CreateDataTables()
    {
      // The SQL script is read from a resource embedded in this assembly; if the resource name
      // does not resolve, GetManifestResourceStream returns null and the StreamReader constructor
      // throws ArgumentNullException before any SQL runs.
      var assembly = Assembly.GetExecutingAssembly();
      // This name must match the embedded resource's full path exactly, namespace prefix and file
      // name included.
      var resourceName = "SelneRia.Loyalty.Common.CreateTable.sql";
      using (var stream = assembly.GetManifestResourceStream(resourceName))
      using (var reader = new StreamReader(stream))
      {
        string queryText = reader.ReadToEnd();
        // The whole script text is passed to the database in a single ExecuteNonQuery call.
        DbHelper.ExecuteNonQuery(ModelHelper.ConnectionString, queryText);
      }
    }

    public IEnumerable<LoyaltyModel> GetValidLoyaltyForCustomer(string accountNumber)
    {
      return LoyaltyFactory.GetValidLoyaltyForCustomer(accountNumber);
    }

    public PointsTotalModel GetPointTotal(Guid loyaltyProgramID, string accountNumber)
    {
      return PointsTotalFactory.GetPointTotal(loyaltyProgramID, accountNumber);
    }

    public IEnumerable<PointsTotalModel> GetPointTotal(string accountNumber)
    {
      return PointsTotalFactory.GetPointTotal(accountNumber);
    }

    public IEnumerable<LoyaltyBatchModel> GetBatchByCustomerAndLoyalty(string accountNumber, Guid loyaltyId)
    {
      return LoyaltyBatchFactory.GetBatchByCustomer(accountNumber, loyaltyId);
    }

    public IEnumerable<LoyaltyBatchModel> GetBatchByCustomer(string accountNumber)
    {
      // This resolves to the three-parameter overload with useCached and getAllBatch both false,
      // so it takes the factory query path.
      return this.GetBatchByCustomer(accountNumber, false);
    }

    public IEnumerable<LoyaltyBatchModel> GetBatchByCustomer(string accountNumber, bool useCached = false, bool getAllBatch = false)
    {
      // The cached path filters items already loaded in the factory and returns only Open batches
      // for the account. The uncached path leaves the choice of batches to the factory query, so
      // the two can return different sets. getAllBatch takes the account's batches whatever their
      // status.
      if (getAllBatch)
      {
        // This branch matches the account number ignoring case and materialises the result with
        // ToList, whereas the cached branch below compares exactly and returns a deferred query
        // over the factory's items.
        return this.LoyaltyBatchFactory.GetItems(o => string.Equals(o.AccountNumber, accountNumber, StringComparison.OrdinalIgnoreCase)).ToList();
      }
      if(useCached)
      {
        return this.LoyaltyBatchFactory.GetItems(o => o.AccountNumber == accountNumber && o.BatchStatus == LoyaltyBatchStatus.Open);
      }
      return LoyaltyBatchFactory.GetBatchByCustomer(accountNumber);
    }

    public IEnumerable<PointsHistoryModel> GetPointHistoryByCustomer(string accountNumber)
    {
      return PointsHistoryFactory.GetPointHistoryByCustomer(accountNumber);
    }

    public IEnumerable<PointsHistoryModel> GetPointHistoryByCustomer(string accountNumber, Guid loyaltyID)
    {
      return PointsHistoryFactory.GetPointHistoryByCustomer(accountNumber, loyaltyID);
    }

    public IEnumerable<PointsHistoryModel> GetPointHistoryByTransaction(int transactionNumber)
    {
      return PointsHistoryFactory.GetPointHistoryByTransaction(transactionNumber);
    }

    public IEnumerable<PointsHistoryEntryModel> GetPointHistoryEntries(Guid pointHistoryId)
    {
      return PointsHistoryEntryFactory.GetPointHistoryEntries(pointHistoryId);
    }

    public IEnumerable<PointsHistoryEntryModel> GetPointHistoryEntries(IEnumerable<Guid> pointHistoryIds)
    {
      return PointsHistoryEntryFactory.GetPointHistoryEntries(pointHistoryIds);
    }

    /// <summary>
    /// With no argument, the recalculation is requested with no account or program filter.
    /// </summary>
    public void RecalculatePointData()
    {
      this.PointsTotalFactory.RecalculatePointTotal();
    }
    public void RecalculatePointData(string accountNumber)
    {
      this.PointsTotalFactory.RecalculatePointTotal(accountNumber);
    }
    public void RecalculatePointData(Guid customerSyncGuid)
    {
      // The customer's sync GUID is first turned into an account number, then the per-account
      // recalculation runs as in the string overload.
      var accountNumber = this.CustomerFactory.GetAccountNumberBySyncGuid(customerSyncGuid);
      this.PointsTotalFactory.RecalculatePointTotal(accountNumber);
    }

    public void RecalculatePointData(string accountNumber, Guid loyaltyID)
    {
      this.PointsTotalFactory.RecalculatePointTotal(accountNumber, loyaltyID);
    }

    public List<string> GetAllAccountNumbers()
    {
      return this.CustomerFactory.GetAllAccountNumbers();
    }

    public IEnumerable<CollectionScheduleModel> GetRelatedCollection(Guid belongGroupGuid)
    {
      return this.CollectionScheduleFactory.GetRelatedCollection(belongGroupGuid);
    }

		/// <summary>
		/// Everything is looked up before anything is deleted: the history entries are found
		/// through the IDs of this customer's history rows for the program, so those lookups run
		/// while the rows are still present.
		/// </summary>
		public virtual void RemoveCustomerPoints(string accountNumber, Guid loyaltyID)
		{
			var pointTotal = this.GetPointTotal(loyaltyID, accountNumber);
			var pointHistory = this.GetPointHistoryByCustomer(accountNumber, loyaltyID);
			var pointHistoryEntry = this.GetPointHistoryEntries(pointHistory.Select(o => o.ID));
			var batches = this.GetBatchByCustomerAndLoyalty(accountNumber, loyaltyID);

			// A customer with no total for this program simply skips this delete.
			if (pointTotal != null)
				this.DeleteModel(pointTotal);

			// Entries are removed before the history rows they were looked up from, and each
			// collection is skipped when null or empty.
			if (pointHistoryEntry != null && pointHistoryEntry.Any())
				this.DeleteModels(pointHistoryEntry);

			if (pointHistory != null && pointHistory.Any())
				this.DeleteModels(pointHistory);
			
			if (batches != null && batches.Any())
				this.DeleteModels(batches);

			// All deletions are saved together by this single CommitData call, and the factory
			// reloads come only after it.
			this.CommitData();
			this.CustomerFactory.ReloadData();
			this.LoyaltyBatchFactory.ReloadData();
			this.PointsHistoryFactory.ReloadData();
			this.PointsHistoryFactory.ReloadData();
		}

		public virtual string ValidateLoginOrGetErrorMessage(string userName, string password)
    {
      // The user name and password are wrapped in a NetworkCredential before the cashier factory
      // checks them; the string it returns is passed straight back.
      return this.CashierFactory.ValidateOrGetErrorMessage(new NetworkCredential(userName, password)); ;
    }

	  public virtual string ValidateLoginPassOrGetErrorMessage(string userName, string password)
	  {
		  return CashierFactory.ValidateLoginPassOrGetErrorMessage(userName, password);
	  }

	  public virtual bool CheckAllowedToAccessTheLoyaltyProgramByUserID(string userName)
    {
      // An unknown user name gets false without asking the factory about access rights; otherwise
      // the check is made with the cashier's ID.
      var cashier = this.CashierFactory.GetByAccount(userName);
      if (cashier == null)
      {
        return false;
      }

      return (this.CashierFactory.CheckAllowedToAccessTheLoyaltyProgramByCashierID(cashier.ID));
    }
    #endregion

    #region Support Method

    /// <summary>
    /// When you override method with new, you must call register all component
    /// </summary>
    protected virtual void OnRegisterComponents()
    {
      // Each line binds one model type's IFactory interface to a new factory instance, so calling
      // RegisterComponents again swaps fresh instances into the service provider, though factories
      // already cached in this object's fields are kept.
      this.RegisterComponent<IFactory<IncentiveGroupEntryModel>>(new IncentiveGroupEntryFactory());
      this.RegisterComponent<IFactory<IncentiveGroupModel>>(new IncentiveGroupFactory());
      this.RegisterComponent<IFactory<ItemModel>>(new ItemFactory());
      this.RegisterComponent<IFactory<DepartmentModel>>(new DepartmentFactory());
      this.RegisterComponent<IFactory<CategoryModel>>(new CategoryFactory());
      this.RegisterComponent<IFactory<CustomerGroupEntryModel>>(new CustomerGroupEntryFactory());
      this.RegisterComponent<IFactory<CustomerGroupModel>>(new CustomerGroupFactory());
      this.RegisterComponent<IFactory<CustomerModel>>(new CustomerFactory());
	    this.RegisterComponent<IFactory<CollectionScheduleEntryModel>>(new CollectionScheduleEntryFactory());
			this.RegisterComponent<IFactory<CollectionScheduleModel>>(new CollectionScheduleFactory());      
	    this.RegisterComponent<IFactory<RedemptionScheduleEntryModel>>(new RedemptionScheduleEntryFactory());
			this.RegisterComponent<IFactory<RedemptionScheduleModel>>(new RedemptionScheduleFactory());    
	    this.RegisterComponent<IFactory<ReasonCodeModel>>(new ReasonCodeFactory());    
      this.RegisterComponent<IFactory<POA_ChargeModel>>(new POA_ChargeFactory());
      this.RegisterComponent<IFactory<AcceleratorModel>>(new AcceleratorFactory());
      this.RegisterComponent<IFactory<AcceleratorEntryModel>>(new AcceleratorEntryFactory());
      this.RegisterComponent<IFactory<LoyaltyEntryModel>>(new LoyaltyEntryFactory());
      this.RegisterComponent<IFactory<LoyaltyModel>>(new LoyaltyFactory());
      this.RegisterComponent<IFactory<PointsHistoryEntryModel>>(new PointsHistoryEntryFactory());
      this.RegisterComponent<IFactory<PointsHistoryModel>>(new PointsHistoryFactory());
      this.RegisterComponent<IFactory<LoyaltyBatchModel>>(new LoyaltyBatchFactory());
      this.RegisterComponent<IFactory<PointsTotalModel>>(new PointsTotalFactory());
      this.RegisterComponent<IFactory<ConfigurationModel>>(new ConfigurationFactory());
      this.RegisterComponent<IFactory<CouponModel>>(new CouponFactory());
      this.RegisterComponent<IFactory<CashierModel>>(new CashierFactory());
      this.RegisterComponent<IFactory<LoyaltyReportModel>>(new LoyaltyReportFactory());
    }

    /// <summary>
    /// When you access to "this.Component" directly, you must call register component to set component before
    /// </summary>
    protected virtual void RegisterComponent<T>(T component)
    {
      // An existing registration for T is removed first, so registering the same interface again
      // leaves the latest component in place.
      if (ModelHelper.ServiceProvider.IsRegistered(typeof(T)))
      {
        ModelHelper.ServiceProvider.UnRegisterService(typeof(T));
      }
      ModelHelper.ServiceProvider.RegisterService(typeof(T), component);
    }

    private ConfigurationModel GetConfiguration()
    {
      // When several configuration rows are loaded, the last one in the returned order is used;
      // with none the result is null.
      return this.GetItems<ConfigurationModel>().LastOrDefault();
    }
    #endregion

    #region Custom Event
    /// <summary>
    /// Three of these events carry a Cancel flag that the matching Raise method turns into its bool
    /// result; PointsCollected and RewardApplied only report and return nothing.
    /// </summary>
    public event MELDADEXLoyaltyPointsCollectingEventHandler LoyaltyEvent_PointsCollecting;
    public event MELDADEXLoyaltyPointsCollectedEventHandler LoyaltyEvent_PointsCollected;
    public event MELDADEXLoyaltyRewardApplyingEventHandler LoyaltyEvent_RewardApplying;
    public event MELDADEXLoyaltyRewardAppliedEventHandler LoyaltyEvent_RewardApplied;
    public event MELDADEXLoyaltyRewardDialogOpeningEventHandler LoyaltyEvent_RewardDialogOpening;

    public bool RaisePointsCollectingEvent(string accountNumber, Guid loyaltyProgramID)
    {
      return this.RaisePointsCollectingEvent(new MELDADEXLoyaltyPointsCollectingEventArgs() { AccountNumber = accountNumber, LoyaltyProgramID = loyaltyProgramID });
    }
    public bool RaisePointsCollectingEvent(MELDADEXLoyaltyPointsCollectingEventArgs args)
    {
      // A null args is replaced by a new instance so handlers never receive null; every Raise
      // overload taking args has the same guard.
      if (null == args)
      {
        args = new MELDADEXLoyaltyPointsCollectingEventArgs();
      }

      LoyaltyEvent_PointsCollecting?.Invoke(this, args);

      // Returns true unless Cancel is set; with no subscribers the result depends only on the args
      // passed in, so caller-supplied args already marked Cancel still give false.
      return (!args.Cancel);
    }

    public void RaisePointsCollectedEvent(List<PointsHistoryModel> pointsCollected)
    {
      this.RaisePointsCollectedEvent(new MELDADEXLoyaltyPointsCollectedEventArgs() { PointsCollected = pointsCollected });
    }
    public void RaisePointsCollectedEvent(MELDADEXLoyaltyPointsCollectedEventArgs args)
    {
      if (null == args)
      {
        args = new MELDADEXLoyaltyPointsCollectedEventArgs();
      }

      // Nothing is returned, so handlers of this event can observe the collected list but cannot
      // stop anything.
      LoyaltyEvent_PointsCollected?.Invoke(this, args);
    }

    public bool RaiseRewardApplyingEvent()
    {
      // This overload builds empty args, so handlers get no account or program details from it.
      return this.RaiseRewardApplyingEvent(new MELDADEXLoyaltyRewardApplyingEventArgs());
    }
    public bool RaiseRewardApplyingEvent(MELDADEXLoyaltyRewardApplyingEventArgs args)
    {
      if (null == args)
      {
        args = new MELDADEXLoyaltyRewardApplyingEventArgs();
      }

      LoyaltyEvent_RewardApplying?.Invoke(this, args);

      return (!args.Cancel);
    }

    public void RaiseRewardAppliedEvent(List<PointsHistoryModel> redeemedPoints)
    {
      this.RaiseRewardAppliedEvent(new MELDADEXLoyaltyRewardAppliedEventArgs() { RedeemedPoints = redeemedPoints });
    }
    public void RaiseRewardAppliedEvent(MELDADEXLoyaltyRewardAppliedEventArgs args)
    {
      if (null == args)
      {
        args = new MELDADEXLoyaltyRewardAppliedEventArgs();
      }

      LoyaltyEvent_RewardApplied?.Invoke(this, args);
    }

    /// <summary>
    /// Packs the account and program IDs into the args and returns false if any handler sets
    /// Cancel.
    /// </summary>
    public bool RaiseRewardDialogOpeningEvent(string accountNumber, List<Guid> loyaltyPrograms)
    {
      return this.RaiseRewardDialogOpeningEvent(new MELDADEXLoyaltyRewardDialogOpeningEventArgs() { AccountNumber = accountNumber, LoyaltyPrograms = loyaltyPrograms });
    }
    public bool RaiseRewardDialogOpeningEvent(MELDADEXLoyaltyRewardDialogOpeningEventArgs args)
    {
      if (null == args)
      {
        args = new MELDADEXLoyaltyRewardDialogOpeningEventArgs();
      }

      LoyaltyEvent_RewardDialogOpening?.Invoke(this, args);

      return (!args.Cancel);
    }

    #endregion
  }
}

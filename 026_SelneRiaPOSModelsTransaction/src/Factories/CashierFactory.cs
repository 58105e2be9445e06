/*
 * Loads and saves cashiers by merging each Cashier row with its CashierExt companion row, which
 * holds login tracking, password dates and permission flags stored as XML. Reads go through
 * OnGetFirstModel or OnExecuteQuery and then through UpdateWithCashierExt, which copies the
 * extension fields and parses the maximum discount, or creates the extension row when it is
 * missing. OnSave decides between insert and update by looking up CashierExt with
 * GetCashierExtByCashierID. Password and reset-flag changes run as direct UPDATE statements, and
 * the loyalty check reads the privileges of the cashier's manager role. All callers share one
 * instance reached through Instance.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Utilities;
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;
namespace SelneRia.POS.Models.Transaction.Factories
{
  internal class CashierFactory : FactoryBase<ICashier, CashierModel>, ICashierFactory
  {
    /// <summary>
    /// Matches the ID of the fixed full-access row that the role query below adds; a manager role
    /// with this ID passes the loyalty check without any privilege test.
    /// </summary>
    public const int FULL_ACCESS_ROLE = -91933321;
    /// <summary>
    /// CheckAllowedToAccessTheLoyaltyProgramByCashierID searches the role's Privileges text for
    /// these keys: keyFullPrivileges must equal the whole trimmed text, while the other two only
    /// need to appear somewhere in it.
    /// </summary>
    public const string keyFullPrivileges = "00";
    public const string keygaLoyaltyPrivileges = "992";
    public const string keyAllowedToAccessTheLoyaltyProgram = "992.10";
    #region Database Queries

    /// <summary>
    /// Matches active cashiers only; several rows can share a number, and GetCollectionByNumber
    /// returns them all while GetByNumber takes the first.
    /// </summary>
    private const string SQL_SELECT_CASHIER_BY_NUMBER = "SELECT * FROM [Cashier] WHERE [number] = @number AND Inactive = 0";
    /// <summary>
    /// Joins Cashier to fetch the password and reads the flags from the XmlData column. When
    /// XmlData is null the query yields 1 for CanEditItemDescription and 0 for the other flags.
    /// When XmlData exists but lacks a property, the XML value() call gives NULL, which
    /// UpdateWithCashierExt turns into the same defaults. MaximumDiscount comes back as text of at
    /// most 10 characters.
    /// </summary>
    private const string SQL_SELECT_CASHIEREXT_BY_CASHIERID = @"SELECT CashierExt.ID,
                     CashierExt.[CashierId],
                     Cashier.Password,
                     CashierExt.[LastUpdated],
                     CashierExt.[FailedLoginCounter],
                     CashierExt.LastAttempt,
                     CashierExt.Lockout, CashierExt.PasswordChangedDate,
                     CashierExt.XmlData.value('(/ExtendedProperties/Property[@Name = ""MaximumDiscount""])[1]', 'nvarchar(10)') as MaximumDiscount,
                     CASE WHEN CASHIEREXT.XMLDATA IS NULL THEN 1 ELSE
                     CashierExt.XmlData.value('(/ExtendedProperties/Property[@Name = ""AllowedToEditItemDescription""])[1]', 'bit')
                     END as CanEditItemDescription,
                     CASE WHEN CASHIEREXT.XMLDATA IS NULL THEN 0 ELSE
                     CashierExt.XmlData.value('(/ExtendedProperties/Property[@Name = ""NotAllowedToAcceptOutOfStockItem""])[1]', 'bit')
                     END as NotAcceptOutOfStockItem,
					CASE WHEN CASHIEREXT.XMLDATA IS NULL THEN 0 ELSE
                     CashierExt.XmlData.value('(/ExtendedProperties/Property[@Name = ""DoNotAllowToReturnOrVoidEntriesFromTransaction""])[1]', 'bit')
                     END as DoNotAllowToReturnOrVoidEntriesFromTransaction,
                	CASE WHEN CASHIEREXT.XMLDATA IS NULL THEN 0 ELSE
                     CashierExt.XmlData.value('(/ExtendedProperties/Property[@Name = ""DoNotAllowToAccessTheActionButton""])[1]', 'bit')
                     END as DoNotAllowToAccessTheActionButton
            FROM [CashierExt] join Cashier on Cashier.ID = CashierExt.CashierId
                WHERE [cashierId] = @cashierId  AND Inactive = 0";
    /// <summary>
    /// Returns a row only when both the ID and the stored Password match for an active cashier; the
    /// query compares the supplied string as is.
    /// </summary>
    private const string SQL_SELECT_CASHIEREXT_BY_CASHIERID_AND_PASSWORD = @"SELECT  CashierExt.ID,CashierExt.[CashierId], Cashier.Password, CashierExt.[LastUpdated], CashierExt.[FailedLoginCounter], 
CashierExt.LastAttempt, CashierExt.Lockout, CashierExt.PasswordChangedDate 
FROM [CashierExt] join Cashier on Cashier.ID = CashierExt.CashierId
WHERE CashierExt.[cashierId] = @cashierId AND Cashier.[Password] = @password  AND Inactive = 0";

    private const string SQL_UPDATE_CASHIEREXT_PASSWORD = @"UPDATE [CashierExt] SET [Password] = @password, [PasswordChangedDate] = @passwordChangeDate, [LastUpdated] = @lastUpdated
            WHERE [CashierId] =@cashierId";

    /// <summary>
    /// Writes the password to Cashier, the column that both SELECT queries read, whereas the
    /// statement above writes to CashierExt.
    /// </summary>
    private const string SQL_UPDATE_CASHIER_PASSWORD = @"UPDATE [Cashier] SET [Password] = @password, [PasswordChangedDate] = @passwordChangeDate, [LastUpdated] = @lastUpdated
            WHERE [Id] =@Id";

    private const string SQL_UPDATE_CASHIER_PASSWORDRESETFLAG = @"UPDATE [Cashier] SET [PasswordResetFlag] = @PasswordResetFlag, [LastUpdated] = @lastUpdated
            WHERE [Id] =@Id";

    /// <summary>
    /// The CTE adds two fixed roles, full access and view only, to the stored roles with
    /// PrivilegesType 0. The left joins still return the cashier when it has no login role or no
    /// matching role, and in that case StoreManagerRoleID is null.
    /// </summary>
    private const string SQL_GET_APPLICATIONROLE_BY_CASHIERID = @"WITH tempApplicationRole
As
(Select -91933321 As ID,'<Full Access>' As Code,'<Full Access Role>' As Name,0 As PrivilegesType,'00' as Privileges
UNION ALL 
Select -19828853 As ID,'<View Only Access>' As Code,'<View Only Access>' As Name,0 As PrivilegesType,'00' as Privileges
UNION ALL 
SELECT [MELDADEX_ApplicationRole].ID, [MELDADEX_ApplicationRole].Code, [MELDADEX_ApplicationRole].Name, [MELDADEX_ApplicationRole].PrivilegesType, [MELDADEX_ApplicationRole].Privileges 
FROM MELDADEX_ApplicationRole
WHERE [MELDADEX_ApplicationRole].PrivilegesType = 0)
																						
SELECT [Cashier].ID, [Cashier].Number
, [MELDADEX_LoginRole].ID as LoginRoleID
, [tempApplicationRole].ID as StoreManagerRoleID,[tempApplicationRole].Code as StoreManagerRoleCode, [tempApplicationRole].Privileges as StoreManagerRolePrivileges
FROM Cashier LEFT OUTER JOIN MELDADEX_LoginRole ON [Cashier].ID = [MELDADEX_LoginRole].CashierID 
LEFT JOIN tempApplicationRole ON [MELDADEX_LoginRole].ManagerRoleID = [tempApplicationRole].ID
WHERE ([Cashier].ID = @ID)";
    #endregion
    /// <summary>
    /// Private, so instances come only from Instance.
    /// </summary>
    private CashierFactory()
    {
    }
    private static ICashierFactory instance;
    /// <summary>
    /// Returns the singleton version this factory object.
    /// </summary>
    public static ICashierFactory Instance
    {
      get
      {
        // The factory is created on the first read and every later read reuses it.
        if (instance == null)
        {
          instance = new CashierFactory();
        }
        return instance;
      }
    }
    /// <summary>
    /// Table name this factory reports to FactoryBase.
    /// </summary>
    protected override string TableName
    {
      get { return "Cashier"; }
    }

    /// <summary>
    /// Returns true when GetByID finds a cashier with this ID.
    /// </summary>
    public bool CheckIfExistsCashierExternalByCashierID(int id)
    {
      return (this.GetByID(id) != null);
    }

    /// <summary>
    /// Returns null when no active cashier has this number; otherwise the first match gets its
    /// extension fields merged, which may insert a CashierExt row.
    /// </summary>
    public ICashier GetByNumber(string number)
    {
      SqlCommand select = new SqlCommand(SQL_SELECT_CASHIER_BY_NUMBER);
      select.Parameters.AddWithValue("@number", number);
      var cashier = OnGetFirstModel(select);
      if (cashier == null)
      {
        return null;
      }
      this.UpdateWithCashierExt(cashier);
      return cashier;
    }

    /// <summary>
    /// Returns the joined row as read, without the extension merge or discount parsing that
    /// GetByNumber performs.
    /// </summary>
    public ICashier GetByIdAndPassword(int cashierId, string password)
    {
      SqlCommand select = new SqlCommand(SQL_SELECT_CASHIEREXT_BY_CASHIERID_AND_PASSWORD);
      select.Parameters.AddWithValue("@cashierID", cashierId);
      select.Parameters.AddWithValue("@password", password);
      return OnGetFirstModel(select);
    }

    public ICashier GetByNumberExt(string cashierID)
    {
      SqlCommand select = new SqlCommand(SQL_SELECT_CASHIEREXT_BY_CASHIERID);
      select.Parameters.AddWithValue("@cashierId", cashierID);
      return OnGetFirstModel(select);
    }

    /// <summary>
    /// Merges every match with its extension row before returning the sequence; each merge runs its
    /// own query, one per cashier.
    /// </summary>
    public IEnumerable<ICashier> GetCollectionByNumber(string number)
    {
      SqlCommand select = new SqlCommand(SQL_SELECT_CASHIER_BY_NUMBER);
      select.Parameters.AddWithValue("@number", number);
      var cashiers = OnExecuteQuery(select);
      foreach (var cashier in cashiers)
      {
        this.UpdateWithCashierExt(cashier);
      }
      return cashiers;
    }

    /// <summary>
    /// Writes only to CashierExt; both date columns get the local DateTime.Now, and the result is
    /// whatever OnExecuteNonQuery reports.
    /// </summary>
    public bool UpdateCashierExtPasswordCashierExt(int cashierId, string password)
    {
      SqlCommand update = new SqlCommand(SQL_UPDATE_CASHIEREXT_PASSWORD);
      update.Parameters.AddWithValue("@cashierId", cashierId);
      update.Parameters.AddWithValue("@password", password);
      update.Parameters.AddWithValue("@passwordChangeDate", DateTime.Now);
      update.Parameters.AddWithValue("@lastUpdated", DateTime.Now);
      return OnExecuteNonQuery(update);
    }

    /// <summary>
    /// The bulk OnSave also calls this for every model it saves.
    /// </summary>
    public bool UpdateCashierPassword(int Id, string password)
    {
      SqlCommand update = new SqlCommand(SQL_UPDATE_CASHIER_PASSWORD);
      update.Parameters.AddWithValue("@Id", Id);
      update.Parameters.AddWithValue("@password", password);
      update.Parameters.AddWithValue("@passwordChangeDate", DateTime.Now);
      update.Parameters.AddWithValue("@lastUpdated", DateTime.Now);
      return OnExecuteNonQuery(update);
    }

    /// <summary>
    /// Changes only the reset flag and LastUpdated.
    /// </summary>
    public bool UpdateCashier_PasswordResetFlag(int Id, bool value)
    {
      SqlCommand update = new SqlCommand(SQL_UPDATE_CASHIER_PASSWORDRESETFLAG);
      update.Parameters.AddWithValue("@Id", Id);
      update.Parameters.AddWithValue("@PasswordResetFlag", value);
      update.Parameters.AddWithValue("@lastUpdated", DateTime.Now);
      return OnExecuteNonQuery(update);
    }
    /// <summary>
    /// Extends the base lookup so that any cashier found by ID also carries its extension fields; a
    /// null result skips the merge.
    /// </summary>
    protected override ICashier OnGetByID(object id)
    {
      var cashier = base.OnGetByID(id);
      if (cashier != null)
      {
        this.UpdateWithCashierExt(cashier);
      }
      return cashier;
    }

    protected override bool OnSave(ICashier model)
    {
      var cashierModel = (CashierModel)model;
      var tempCashier = (CashierModel)GetCashierExtByCashierID(model.ID);
      // No extension row exists yet, so the model itself is written to CashierExt with lockout
      // cleared, LastAttempt copied from LastUpdated, PasswordChangedDate set to now and a new
      // SyncGuid; an InsertData result of -1 means failure.
      if (tempCashier == null)
      {
        cashierModel.CashierId = cashierModel.ID;
        cashierModel.Password = cashierModel.Password;
        cashierModel.LastUpdated = cashierModel.LastUpdated;
        cashierModel.FailedLoginCounter = cashierModel.FailedLoginCounter;
        cashierModel.LastAttempt = cashierModel.LastUpdated;
        cashierModel.Lockout = false;
        cashierModel.PasswordChangedDate = DateTime.Now;
        cashierModel.SyncGuid = SyncGuidHelper.GenerateSyncGuid();
        return DataMapping.InsertData<CashierModel>(RHSettingsBase.ConnectionString, cashierModel, "CashierExt", null, false) != -1;
      }
      else
      {
        // An extension row exists, so only the ID link, LastUpdated, FailedLoginCounter and
        // Lockout come from the model and LastAttempt is set to now. The fetched row is written
        // back, so its other stored columns keep their values.
        tempCashier.CashierId = model.ID;
        tempCashier.LastUpdated = model.LastUpdated;
        tempCashier.LastAttempt = DateTime.Now;
        tempCashier.FailedLoginCounter = model.FailedLoginCounter;
        tempCashier.Lockout = model.Lockout;
        return DataMapping.UpdateData<CashierModel>(RHSettingsBase.ConnectionString, tempCashier, "CashierExt", null);
      }
    }

    /// <summary>
    /// Makes the same insert-or-update choice per model as the single OnSave, but collects the rows
    /// and writes them in two batches. Each model's password is also written to Cashier right away,
    /// before either batch runs.
    /// </summary>
    protected override bool OnSave(IEnumerable<ICashier> models)
    {
      List<CashierModel> insertCashiers = new List<CashierModel>();
      List<CashierModel> updateCashiers = new List<CashierModel>();
      foreach (var model in models)
      {
        var tempModel = (CashierModel)GetCashierExtByCashierID(model.ID);
        if (tempModel == null)
        {
          model.CashierId = model.ID;
          model.Password = model.Password;
          model.LastUpdated = model.LastUpdated;
          model.FailedLoginCounter = model.FailedLoginCounter;
          model.LastAttempt = model.LastUpdated;
          model.Lockout = false;
          model.PasswordChangedDate = DateTime.Now;
          ((CashierModel)model).SyncGuid = SyncGuidHelper.GenerateSyncGuid();
          insertCashiers.Add((CashierModel)model);
        }
        else
        {
          tempModel.CashierId = model.ID;
          tempModel.LastUpdated = model.LastUpdated;
          tempModel.LastAttempt = DateTime.Now;
          tempModel.FailedLoginCounter = model.FailedLoginCounter;
          tempModel.Lockout = model.Lockout;
          updateCashiers.Add(tempModel);
        }
        this.UpdateCashierPassword(model.ID, model.Password);
      }
      // Because && short-circuits, a false result from the insert batch skips the update batch and
      // the method returns false.
      return DataMapping.InsertMultipleData<CashierModel>(RHSettingsBase.ConnectionString, insertCashiers, "CashierExt", null, false)
          &&
          DataMapping.UpdateMultipleData<CashierModel>(RHSettingsBase.ConnectionString, updateCashiers, "CashierExt", null);
    }

    /// <summary>
    ///  Check if the provided cashierid is allowed to access the loyalty program.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckAllowedToAccessTheLoyaltyProgramByCashierID(int id)
    {
      SqlCommand select = new SqlCommand(SQL_GET_APPLICATIONROLE_BY_CASHIERID);
      select.Parameters.AddWithValue("@ID", id);
      var cashier = OnGetFirstModel(select);

      if (cashier.StoreManagerRoleID == null)
      {
        //Approved by store user, Not manager approval.
        return false;
      }

      //If Full Access Role
      if (cashier.StoreManagerRoleID == FULL_ACCESS_ROLE)
      {
        return true;
      }

      // For example, '992.10' passes the Contains tests and ' 00 ' passes after Trim, while '001'
      // fails all three because 00 must be the whole text.
      if (cashier.StoreManagerRolePrivileges.Contains(keygaLoyaltyPrivileges) ||
        cashier.StoreManagerRolePrivileges.Contains(keyAllowedToAccessTheLoyaltyProgram) ||
        cashier.StoreManagerRolePrivileges.Trim().Equals(keyFullPrivileges))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Get details of cashier and cashier external by cashier id. and
    /// insert the record in Cashier external after to get the cashier details
    /// </summary>
    /// <param name="cashier"></param>
    private void UpdateWithCashierExt(ICashier cashier)
    {
      // Looks up the extension row of an active cashier by the cashier's ID.
      SqlCommand select = new SqlCommand(SQL_SELECT_CASHIEREXT_BY_CASHIERID);
      select.Parameters.AddWithValue("@cashierId", cashier.ID);
      var tempCashier = OnGetFirstModel(select);
      if (tempCashier != null)
      {
        cashier.CashierId = tempCashier.CashierId;
        cashier.LastUpdated = tempCashier.LastUpdated;
        cashier.FailedLoginCounter = tempCashier.FailedLoginCounter;
        cashier.PasswordChangedDate = tempCashier.PasswordChangedDate;
        cashier.LastAttempt = tempCashier.LastAttempt;
        cashier.Lockout = tempCashier.Lockout;
        // Whether the text contains % decides if it becomes a percentage limit or a money limit.
        if (tempCashier.MaximumDiscount != null)
        {
          //here percent base discount
          if (!string.IsNullOrWhiteSpace(tempCashier.MaximumDiscount) && tempCashier.MaximumDiscount.Contains("%"))
          {
            decimal percent = 0;
            // For example, '12.5 %' becomes '12.5' once % and spaces are removed, then parses with
            // the current culture to 12.5; text that does not parse leaves MaximumDiscountPercent
            // unchanged.
            if (decimal.TryParse(tempCashier.MaximumDiscount.Replace("%", string.Empty).Replace(" ", string.Empty), out percent))
            {
              tempCashier.MaximumDiscountPercent = percent;
              cashier.MaximumDiscountPercent = tempCashier.MaximumDiscountPercent;
            }
          }
          else
          {
            // maximum dollar discount here
            decimal amount = 0;
            // The regex takes the first number, with optional comma groups and decimals, and
            // parses it with the invariant culture, so '$1,250.75' gives 1250.75. When no number
            // is found, TryParse fails and MaximumDiscountAmount keeps its value.
            if (decimal.TryParse(Regex.Match(tempCashier.MaximumDiscount, @"-?\d{1,3}(,\d{3})*(\.\d+)?").Value, NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
            {
              cashier.MaximumDiscountAmount = tempCashier.MaximumDiscountAmount = amount;
            }
          }
        }
        // Nulls here come from properties missing in existing XmlData, and these defaults match
        // what the query returns when XmlData itself is null.
        cashier.CanEditItemDescription = tempCashier.CanEditItemDescription ?? true;
        cashier.NotAcceptOutOfStockItem = tempCashier.NotAcceptOutOfStockItem ?? false;
        cashier.DoNotAllowToReturnOrVoidEntriesFromTransaction = tempCashier.DoNotAllowToReturnOrVoidEntriesFromTransaction ?? false;
        cashier.DoNotAllowToAccessTheActionButton = tempCashier.DoNotAllowToAccessTheActionButton ?? false;
      }
      else
      {
        //insert record against cashier to cashierExt
        cashier.LastAttempt = DateTime.Now;
        // The dates are set on the cashier before it is passed to Save.
        cashier.LastUpdated = DateTime.Now;
        cashier.PasswordChangedDate = DateTime.Now;
        this.Save(cashier);
      }
    }


    /// <summary>
    /// Reads CashierExt alone, with no join and no Inactive filter, so OnSave finds extension rows
    /// for inactive cashiers too; null means no row exists.
    /// </summary>
    private ICashier GetCashierExtByCashierID(int id)
    {
      SqlCommand select = new SqlCommand(SQL_SELECT_CASHIEREXT_BY_ID);
      select.Parameters.AddWithValue("@cashierId", id);
      return OnGetFirstModel(select);
    }
   
    #region Queries
    private const string SQL_SELECT_CASHIEREXT_BY_ID = "SELECT * FROM [CashierExt] WHERE [CashierId] = @cashierId";
    #endregion
  }

}

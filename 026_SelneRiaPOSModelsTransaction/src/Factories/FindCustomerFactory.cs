using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Contracts.Factories;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Searches customers over caller-selected columns and lists the searchable columns, including
    /// any Custom Text fields that have a caption.
    /// </summary>
    public class FindCustomerFactory : UIBase, IFindCustomerFactory
    {
        /// <summary>
        /// Constants for querying values on the ExtendedProperty node
        /// If we changed the table name and node root on this fragment, pls be reminded update the following constants     
        /// </summary>
        private const string SQL_EXTENDPROPERTY_INACTIVE = "[Customer].ID not in (SELECT CustomerExt.CustomerId FROM  CustomerExt WHERE CustomerExt.XmlData.value('(/ExtendedProperties/Property[@Name = \"Inactive\"])[1]', 'bit') = '1')";

        /// <summary>
        /// Search customer by criteria and column names.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="listAttribute">Name of the avaliable column.</param>
        /// <returns></returns>
        public ObservableCollection<IBaseCustomer> Customer_SearchBaseCustomerByCriteriaAndListAttribute(string searchCriteria, List<string> listAttribute)
        {
            // The caller's list is changed: an "ARAccountOnly" entry is removed from it during the
            // search.
            return this.SearchBaseCustomerByCriteria(searchCriteria, listAttribute);
        }

        /// <summary>
        /// Customers the retrieve all attribute.
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IFindCustomerColumn> Customer_GetAllAttribute()
        {
            // IDs 1 to 16 are fixed for the built-in columns; Custom Text columns are numbered
            // from 17 below.
            FindCustomerColumnModel accountNumber = CreateAttributeColumn(1, "Customer.AccountNumber", "Account Number");
            FindCustomerColumnModel lastName = CreateAttributeColumn(2, "Customer.LastName", "Last Name");
            FindCustomerColumnModel firstName = CreateAttributeColumn(3, "Customer.FirstName", "First Name");
            FindCustomerColumnModel title = CreateAttributeColumn(4, "Customer.Title", "Title");
            FindCustomerColumnModel company = CreateAttributeColumn(5, "Customer.Company", "Company");
            FindCustomerColumnModel address1 = CreateAttributeColumn(6, "Customer.Address", "Address");
            FindCustomerColumnModel address2 = CreateAttributeColumn(7, "Customer.Address2", "Address2");
            FindCustomerColumnModel city = CreateAttributeColumn(8, "Customer.City", "City");
            FindCustomerColumnModel state = CreateAttributeColumn(9, "Customer.State", "State");
            FindCustomerColumnModel zipCode = CreateAttributeColumn(10, "Customer.Zip", "Zip");
            FindCustomerColumnModel country = CreateAttributeColumn(11, "Customer.Country", "Country");
            FindCustomerColumnModel phoneNumber = CreateAttributeColumn(12, "Customer.PhoneNumber", "Phone Number");
            FindCustomerColumnModel faxNumber = CreateAttributeColumn(13, "Customer.FaxNumber", "Fax Number");
            FindCustomerColumnModel emailAddress = CreateAttributeColumn(14, "Customer.EmailAddress", "Email Address");
            FindCustomerColumnModel notes = CreateAttributeColumn(15, "Customer.Notes", "Notes");
            FindCustomerColumnModel aliasNumber = CreateAttributeColumn(16, "CustomerAlias.AccountAlias", "Customer Alias");

            // Order here is the display order, so Customer Alias (ID 16) comes before Notes (ID
            // 15).
            var result = new ObservableCollection<IFindCustomerColumn>
            {
                accountNumber, lastName, firstName, title, company 
                , address1, address2, city, state, zipCode,
                country, phoneNumber, faxNumber, emailAddress, aliasNumber, notes
            };

            // Retrieve the captions of Custom Text fields and add them to the list
            var customerCaptions = CustomCaptionFactory.Instance.GetAll();
            // With no custom captions at all, only the 16 built-in columns are returned.
            if (customerCaptions != null && customerCaptions.Any())
            {
                // The counter advances only when a caption is present, so the IDs stay
                // consecutive: if only CustomText1 and CustomText3 have captions, they get 17 and
                // 18.
                var currentRow = 17;
                var customerText1 = CustomCaptionFactory.Instance.GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.CustomText1, customerCaptions);
                // A blank or whitespace-only caption hides that Custom Text field from the search
                // columns.
                if (!string.IsNullOrWhiteSpace(customerText1))
                {
                    result.Add(CreateAttributeColumn(currentRow, "Customer.CustomText1", customerText1));
                    currentRow++;
                }

                string CustomText2 = CustomCaptionFactory.Instance.GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.CustomText2, customerCaptions);
                if (!string.IsNullOrWhiteSpace(CustomText2))
                {
                    result.Add(CreateAttributeColumn(currentRow, "Customer.CustomText2", CustomText2));
                    currentRow++;
                }

                string CustomText3 = CustomCaptionFactory.Instance.GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.CustomText3, customerCaptions);
                if (!string.IsNullOrWhiteSpace(CustomText3))
                {
                    result.Add(CreateAttributeColumn(currentRow, "Customer.CustomText3", CustomText3));
                    currentRow++;
                }

                string CustomText4 = CustomCaptionFactory.Instance.GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.CustomText4, customerCaptions);
                if (!string.IsNullOrWhiteSpace(CustomText4))
                {
                    result.Add(CreateAttributeColumn(currentRow, "Customer.CustomText4", CustomText4));
                    currentRow++;
                }

                string CustomText5 = CustomCaptionFactory.Instance.GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.CustomText5, customerCaptions);
                if (!string.IsNullOrWhiteSpace(CustomText5))
                {
                    result.Add(CreateAttributeColumn(currentRow, "Customer.CustomText5", CustomText5));
                    currentRow++;
                }
            }

            return result;
        }

        #region PrivateMethod
        /// <summary>
        /// Create attribute column.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="displayText">The display text.</param>
        /// <returns></returns>
        private static FindCustomerColumnModel CreateAttributeColumn(int id, string columnName, string displayText)
        {
            return new FindCustomerColumnModel() { ID = id, ColumnName = columnName, DisplayText = displayText };
        }

        /// <summary>
        /// Gets the max return rows.
        /// </summary>
        /// <value>The max return rows.</value>
        private int MaxReturnRows
        {
            // Read from the till's profile on every access, so a profile change takes effect on
            // the next search.
            get { return this.Transaction.POSProfile.MaxReturnRows; }
        }



        /// <summary>
        /// INC-3118 [BUG][Core] Find customer not filter by version
        /// The following condition need to be added to queries on each screen: AND Customer.ID not in (SELECT CustomerId FROM dbo.CustomerExt WHERE XmlData.value('(/ExtendedProperties/Property[@Name = "Inactive"])[1]', 'bit') = '1')
        /// 
        /// In other word, The following condition need to be removed as it may cause confusion to users and it is not relevant for find customer screen and other screens: and (Customer.IsInUse = 1); 
        /// or (Customer.IsInUse = 1) and ((Customer.ConcurrencyID <= Customer.ConcurrencyId && Customer.ID not in( SELECT Customer.ID FROM customer inner join Download on customer.ConcurrencyId > download.ConcurrencyID WHERE FileDate = (SELECT Max(FileDate) FROM Download where TableID =@CUSTOMER_TABLE_ID))) or Customer.ConcurrencyID >= Customer.ConcurrencyId)
        /// or (Customer.IsInUse = 1) and ((Customer.ConcurrencyID <= Customer.ConcurrencyId && Customer.ID not in ( SELECT Customer.ID FROM customer inner join Download on customer.ConcurrencyId > download.ConcurrencyID WHERE FileDate = (SELECT Max(FileDate) FROM Download where TableID = 4) and IsNumeric (Download.Files) = 0)            or (Customer.ID not in ( SELECT Customer.ID FROM customer inner join Download on customer.ConcurrencyId > download.ConcurrencyID WHERE FileDate = ( SELECT Max(FileDate) FROM Download where TableID =4) and IsNumeric (Download.Files) = 1 and convert(int, Download.Files) <= Customer.ConcurrencyId))))     
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="listAttribute">All 16 attributes</param>
        /// <returns></returns>
        private ObservableCollection<IBaseCustomer> SearchBaseCustomerByCriteria(string searchCriteria, List<string> listAttribute)
        {
            ObservableCollection<IBaseCustomer> result = new ObservableCollection<IBaseCustomer>();
            string joinString = "";

            // "ARAccountOnly" is a flag, not a column: it limits results to customers linked to an
            // AR account.
            string accountReceiveOnly = listAttribute.FirstOrDefault(x => x.Equals("ARAccountOnly", StringComparison.OrdinalIgnoreCase));
            if (accountReceiveOnly != null)
            {
                // These inner joins drop customers with no AR account link.
                joinString += @" INNER JOIN AR_AccountLink ON AR_AccountLink.LinkID = Customer.ID
                                   INNER JOIN AR_Account ON AR_Account.ID = AR_AccountLink.AccountID";
                // Removed so the flag is not treated as a column to search.
                listAttribute.Remove(accountReceiveOnly);
            }

            // The alias table is joined only when an alias column is searched; LEFT JOIN keeps
            // customers that have no alias.
            if (listAttribute.Any(x => x.StartsWith("CustomerAlias.", StringComparison.OrdinalIgnoreCase)))
            {
                joinString += " LEFT JOIN CustomerAlias ON CustomerAlias.AccountNumber = Customer.AccountNumber";
            }

            string[] colsToSearch = listAttribute.ToArray();
			// The inactive filter always applies, even when there are no search criteria.
			string sqlWhere = " WHERE "+ SQL_EXTENDPROPERTY_INACTIVE + " ";

            // With blank criteria or no columns, every active customer is returned, ordered by
            // account number.
            if (colsToSearch.Any() && !string.IsNullOrWhiteSpace(searchCriteria))
            {
                sqlWhere += " AND " + DbHelper.GetSqlWhereFromSearchString(colsToSearch, searchCriteria);
            }

            // DISTINCT collapses the repeated rows that several aliases or AR links would produce
            // for one customer.
            string sqlSelect = @"SELECT DISTINCT {0} Customer.ID, Customer.State, Customer.Address, Customer.Zip, Customer.PictureName, Customer.AccountNumber, Customer.LastName, Customer.FirstName, Customer.Company, Customer.City, Customer.PhoneNumber, Customer.EmailAddress
FROM Customer " + joinString + sqlWhere;

            string orderBy = " ORDER BY Customer.AccountNumber";
            sqlSelect += orderBy;

            using (var conn = new SqlConnection(RHSettingsBase.ConnectionString))
            {
                conn.Open();
                using (var command = new SqlCommand(string.Format(sqlSelect, MaxReturnRows > 0 ? "Top(" + MaxReturnRows + ")" : ""), conn))
                {
                    try
                    {
                        // Any failure is logged and an empty collection is returned, so callers
                        // see "no matches" rather than an exception.
                        result = new ObservableCollection<IBaseCustomer>(DataMapping.Map<BaseCustomerModel>(command.ExecuteReader()));
                        return result;
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex);
                        return result;
                    }
                }
            }
        }
        #endregion
    }
}

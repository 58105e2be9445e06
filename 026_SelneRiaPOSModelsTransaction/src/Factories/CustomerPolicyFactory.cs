/*
 * Reads customer-entry rules from the XML column of the CustomerPolicy table and turns them into
 * (field name, value) pairs. The query shreds each Property element into name/value rows.
 * GetListCustomerPolicy then picks out the MandatoryOptions bitmask and the PhoneMask text. It
 * tests one bit per customer field, using the positions GetBytePosition maps from the field names.
 * A successful call yields thirteen boolean entries in fixed order followed by one PhoneMask
 * entry. A failing query yields an empty list instead of an exception.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SelneRia.POS.Models.Transaction.Factories
{
	internal class CustomerPolicyFactory : FactoryBase<ICustomerPolicy, CustomerPolicyModel>, ICustomerPolicyFactory
	{
		private static ICustomerPolicyFactory instance;
        /// <summary>
        /// Bit positions are counted from 1 at the least significant bit of MandatoryOptions.
        /// Positions 1 and 2 are not mapped to any field here.
        /// </summary>
        const short TITLE =3;
        const short FIRST_NAME =4;
        const short LAST_NAME=5;
        const short COMPANY=6;
        const short EMAIL=7;
        const short PHONE_NUMBER=8;
        const short EMAIL_OR_PHONE=9;
        const short ADDRESS1=10;
        const short ADDRESS2 =11;
        const short CITY=12;
        const short STATE=13;
        const short ZIP_CODE=14;
        const short COUNTRY =15;

        /// <summary>
        /// Select all custom policy
        /// </summary>
        private const string SQL_SELECT_CUSTOMER_POLICY = @"SELECT [CustomerPolicy].ID
                                                            , T2.N.value('./@Name', 'nvarchar(max)')  as PropertyName
                                                            , T2.N.value('data(.)', 'nvarchar(max)')  as PropertyValue
                                                            FROM CustomerPolicy CROSS APPLY XmlData.nodes('/ExtendedProperties/Property') AS T2(N)";
		private CustomerPolicyFactory()
		{
			
		} 

		/// <summary>
		/// Singleton object.
		/// </summary>
		public static ICustomerPolicyFactory Instance
		{
			get
			{
				if (instance == null)
					instance = new CustomerPolicyFactory();

				return instance;
			}
		}

        protected override string TableName
        {
            get {return "CustomerPolicy"; }
        }

        /// <summary>
        /// Get all current mandatory field policy
        /// Title,
        /// FirstName,
        /// LastName,
        /// Company,
        /// Email,
        /// PhoneNumber,
        /// EmailOrPhone,
        /// Adress1,
        /// Adress2,
        /// City,
        /// State,
        /// ZipCode,
        /// Country,
        /// PhoneMask
        /// </summary>
        /// <returns></returns>
        public List<Tuple<string,object>> GetListCustomerPolicy()
        {
            try
            {
                List<Tuple<string, object>> listCustomerPolicy = new List<Tuple<string, object>>();

                // Read Data from Customer Policy table
                IEnumerable<ICustomerPolicy> listPolicies = null;
                // An exception from the query is swallowed and gives an empty list, so callers
                // cannot tell a database failure from a missing policy row.
                try
                {
                    SqlCommand cmdSelect = new SqlCommand(SQL_SELECT_CUSTOMER_POLICY);
                    listPolicies = OnExecuteQuery(cmdSelect);
                }
                catch (Exception)
                {
                    return listCustomerPolicy;
                }

                // No Data is found.
                if (listPolicies == null)
                    return listCustomerPolicy;

				// If several rows carry MandatoryOptions or PhoneMask, the last one read wins. An
				// unparsable MandatoryOptions resets the value to 0, whose binary form "0" is too
				// short for any field position, so every field comes out not mandatory.
				int mandatoryOptions = 0;
				string phoneMask = string.Empty;
                foreach (var item in listPolicies)
                {
                    if(item.PropertyName.Equals("MandatoryOptions"))
                    {
                        int i = 0;

                        if (int.TryParse(item.PropertyValue, out i))
                            mandatoryOptions = i;
                        else
                            mandatoryOptions = 0;
                    }
					else if (item.PropertyName.Equals("PhoneMask"))
					{
						phoneMask = item.PropertyValue;
					}
                }

                // Convert mandatory option to binary string
                string bitMandatory = Convert.ToString(mandatoryOptions, 2);

                // list of mandatory fields
                List<string> listMandatoryFieldName = new List<string>();
                // These names must match the case labels in GetBytePosition exactly, including
                // Adress1 and Adress2. A name with no label gets -1 and is reported as not
                // mandatory.
                listMandatoryFieldName.Add("Title");
                listMandatoryFieldName.Add("FirstName");
                listMandatoryFieldName.Add("LastName");
                listMandatoryFieldName.Add("Company");
                listMandatoryFieldName.Add("Email");
                listMandatoryFieldName.Add("PhoneNumber");
                listMandatoryFieldName.Add("EmailOrPhone");
                listMandatoryFieldName.Add("Adress1");
                listMandatoryFieldName.Add("Adress2");
                listMandatoryFieldName.Add("City");
                listMandatoryFieldName.Add("State");
                listMandatoryFieldName.Add("ZipCode");
                listMandatoryFieldName.Add("Country");

                listCustomerPolicy.Clear();
                        
                for (int i = 0; i < listMandatoryFieldName.Count; i++)
                {
                    // Example: MandatoryOptions 40 gives binary "101000" (length 6). FirstName
                    // (position 4) reads index 6-4=2, which is '1', so it is mandatory. Company
                    // (position 6) reads index 0, also '1'. Title (position 3) reads index 3, '0'.
                    // Email (position 7) exceeds the length and is reported false.
                    string mandatoryFied = listMandatoryFieldName[i];

                    // bitMandatory contains ALL data for mandatory fields
                    if (!string.IsNullOrEmpty(bitMandatory))
                    {
                        // Get position of current mandatory field in bit
                        int bytePosition = GetBytePosition(mandatoryFied);

                        // If bit position is wrong
                        if ((bytePosition < 0) ||
                            (bytePosition > bitMandatory.Length))
                            listCustomerPolicy.Add(new Tuple<string,object>(mandatoryFied, false));
                        else
                        {
                            // Find out whether this field is mandatory
                            string mandatory = bitMandatory.Substring(bitMandatory.Length - bytePosition, 1);
                            listCustomerPolicy.Add(new Tuple<string, object>(mandatoryFied, mandatory == "1"));
                        }

                    }
                    // Can not find mandatory in table
                    else
                    {
                        listCustomerPolicy.Add(new Tuple<string, object>(mandatoryFied, false));
                    }
                }

				// PhoneMask is the only non-boolean value in the list. It is an empty string when
				// no PhoneMask property was read.
				listCustomerPolicy.Add(new Tuple<string, object>("PhoneMask", phoneMask));

				return listCustomerPolicy;
            }
            catch (Exception ex)
            {
                // Failures after the query step are rethrown to the caller, unlike query failures
                // above.
                throw ex;
            }
        }

        /// <summary>
        /// Maps a field name to its 1-based bit position in MandatoryOptions. Any name without a
        /// case gets -1, which the caller reports as not mandatory.
        /// </summary>
        private int GetBytePosition(string mandatoryFieldName)
        {
            try
            {
                switch(mandatoryFieldName)
                {
                    case "Title": 
                        return TITLE;
                    case "FirstName": 
                        return FIRST_NAME;
                    case "LastName": 
                        return LAST_NAME;
                    case "Company": 
                        return COMPANY;
                    case "Email": 
                        return EMAIL;
                    case "PhoneNumber": 
                        return PHONE_NUMBER;
                    case "EmailOrPhone": 
                        return EMAIL_OR_PHONE;
                    case "Adress1": 
                        return ADDRESS1;
                    case "Adress2": 
                        return ADDRESS2 ;
                    case "City": 
                        return CITY;
                    case "State": 
                        return STATE;
                    case "ZipCode": 
                        return ZIP_CODE;
                    case "Country": 
                        return COUNTRY ;
                    default: 
                        return -1;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}

/*
 * Builds the request objects sent in licensing calls, filling them from a LicRequest, from
 * Global.ApplicationSession and from the store table. CustomerDetails and StoreDetails each open a
 * SQL connection from the session's connection string, run GetstoreDetails, and copy the first row
 * of the first returned table. If that table has no rows, the store fields are left at their
 * defaults. The other methods only copy fields across. The session's Database and Command must be
 * set before any of the database-backed methods are called.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.ProdLicense.Rules
{
    public static partial class BuildRequest
    {
        public static CustomerDetails CustomerDetails(LicRequest request)
        {
            var _customerDetails = new CustomerDetails();
            _customerDetails.token = request.Token;
            _customerDetails.customer_first_name = request.Name;
            // The last name is always sent empty, so the whole request name travels in the
            // first-name field.
            _customerDetails.customer_last_name = "";
            _customerDetails.password = request.Password;
            // The confirmation is filled from the same password, so the two values always match.
            _customerDetails.confirmation_password = request.Password;
            _customerDetails.customer_email = request.EmailId;
            // The product number and secret key come from the session rather than from the
            // request.
            _customerDetails.product_number = Global.ApplicationSession.ProductNumber;
            _customerDetails.secret_key = Global.ApplicationSession.SecretCode;
            _customerDetails.company_name = request.Company;
            _customerDetails.database_key = request.DatabaseKey;
            _customerDetails.store_key = request.StoreKey;

            using(var conn = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
            {
                conn.Open();
                var ds = Global.ApplicationSession.Command.GetstoreDetails(conn);
                // Only the first row of the first table is read. With zero rows, the customer is
                // still returned, but its store address fields are unset.
                var isValidStore = (ds.Tables[0].Rows.Count > 0);
                if(isValidStore)
                {
                    var dr = ds.Tables[0].Rows[0];
                    // Convert.ToString turns a DBNull column into an empty string, so null
                    // database values reach the payload as "".
                    _customerDetails.name = Convert.ToString(dr["Name"]);
                    _customerDetails.address = Convert.ToString(dr["Address1"]);
                    _customerDetails.city = Convert.ToString(dr["City"]);
                    _customerDetails.state = Convert.ToString(dr["State"]);
                    _customerDetails.country = Convert.ToString(dr["Country"]);
                    _customerDetails.postal_code = Convert.ToString(dr["Zip"]);
                    _customerDetails.phone = Convert.ToString(dr["Phone"]);
                    _customerDetails.email = Convert.ToString(dr["Email"]);
                }
                conn.Close();
                conn.Dispose();
            }
            return _customerDetails;
        }

        public static StoreDetails StoreDetails()
        {
            var _storeDetails = new StoreDetails();
            var ds = new DataSet();

            using (var conn = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
            {
                conn.Open();
                ds = Global.ApplicationSession.Command.GetstoreDetails(conn);
                var isValidStore = (ds.Tables[0].Rows.Count > 0);
                if (isValidStore)
                {
                    var dr = ds.Tables[0].Rows[0];
                    _storeDetails.name = Convert.ToString(dr["Name"]);
                    _storeDetails.address = Convert.ToString(dr["Address1"]);
                    // Address2 is copied here but has no counterpart in CustomerDetails.
                    _storeDetails.address2 = Convert.ToString(dr["Address2"]);
                    _storeDetails.city = Convert.ToString(dr["City"]);
                    _storeDetails.state = Convert.ToString(dr["State"]);
                    _storeDetails.country = Convert.ToString(dr["Country"]);
                    _storeDetails.postal_code = Convert.ToString(dr["Zip"]);
                    _storeDetails.phone = Convert.ToString(dr["Phone"]);
                    _storeDetails.email = Convert.ToString(dr["Email"]);
                }
                conn.Close();
                conn.Dispose();
            }
            return _storeDetails;
        }

        /// <summary>
        /// Takes the token from a StoreDetails, while Token below takes it from a LicRequest.
        /// </summary>
        public static Token GetToken(StoreDetails request)
        {
            var _token = new Token();
            _token.token = request.token;
            return _token;
        }

        public static Token Token(LicRequest request)
        {
            var _token = new Token();
            _token.token = request.Token;
            return _token;
        }

        /// <summary>
        /// Carries only the email and password used to check the customer.
        /// </summary>
        public static ValidCustomer ValidCustomer(LicRequest request)
        {
            var _customer = new ValidCustomer();
            _customer.email = request.EmailId;
            _customer.password = request.Password;
            return _customer;
        }

        /// <summary>
        /// Maps the request's status, token, expiry date and options onto the response field by
        /// field.
        /// </summary>
        public static TokenResponse SendResponse(LicRequest request)
        {
            var _response = new TokenResponse();
            _response.status = request.Status;
            _response.token = request.Token;
            _response.product_expiry = request.ExpDate;
            _response.product_options = request.Options;
            return _response;
        }

    }
}

/*
 * Extends the central job generator for loyalty data. Before delegating, OnGenerateJob turns the
 * customer-related parameters into minimal customer models (an account number plus a sync GUID
 * looked up through CustomerFactory) and puts them ahead of the original parameters. Afterwards it
 * prunes the Customer jobs that come back. GetTableName adds an RHL_ prefix for models in
 * LoyaltyModel's namespace, so base job generation uses the prefixed tables.
 */
using SelneRia.CustomExtension.Framework.CentralExtensionV2;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Factories;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.PosModels;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using System.Data.SqlClient;
using System.Linq;

namespace SelneRia.Loyalty.Common.Central
{
    public class MELDEZOLoyaltyJobGenerator : MELDEZOJobGenerator
    {
        public MELDEZOLoyaltyJobGenerator(SqlConnection connection)
            : base(connection)
        {
        }

        private CustomerFactory _customerFactory;
        /// <summary>
        /// Resolved on first use and cached. The as cast leaves the field null if the factory
        /// registered for CustomerModel is not a CustomerFactory, and the lookup is then repeated
        /// on the next access.
        /// </summary>
        public CustomerFactory CustomerFactory
        {
            get
            {
                if (_customerFactory == null)
                    _customerFactory = ModelHelper.GetFactory<CustomerModel>() as CustomerFactory;

                return _customerFactory;
            }
        }

        protected override BusinessObject OnGenerateJob(BusinessObject businessObject, JobOperation jobOperation,
            Destination originalSource, string moduleName, object[] parameters)
        {
            // Distinct uses the default case-sensitive string comparison, so two parameters with
            // account A1 yield one customer model, while a1 and A1 yield two.
            var relatedCustomers = parameters.OfType<ICustomerRelatedModel>()
                                    .Select(o => o.AccountNumber)
                                    .Distinct()
                                    .Select(o => BuildCustomerModel(o))
                                    .ToList();

            var retVal = base.OnGenerateJob(businessObject, jobOperation, originalSource, moduleName,
                relatedCustomers.Concat(parameters).ToArray());

            // ToList copies the matches so that jobs can be removed from retVal.Jobs inside the
            // loop. Customer jobs that carry no linked jobs are dropped.
            var customerJobs = retVal.Jobs.Where(o => o.Table == "Customer").ToList();
            foreach (var customerJob in customerJobs)
            {
                if (customerJob.LinkedJobs.Count == 0)
                    retVal.Jobs.Remove(customerJob);
                else
                {
                    var linkedPointsTotalDeleteJob = customerJob.LinkedJobs.FirstOrDefault(o => o.Table == "RHL_PointsTotal" && o.Operation == JobOperation.Delete);
                    // When the only RHL_PointsTotal work linked to a customer is deletion, the
                    // first such delete is detached. For example, links of [PointsTotal Delete]
                    // become empty and the customer job is dropped, while [PointsTotal Delete,
                    // other Insert] keeps the customer job with just the insert.
                    if (customerJob.LinkedJobs.FirstOrDefault(o => o.Table == "RHL_PointsTotal" && o.Operation != JobOperation.Delete) == null &&
                        linkedPointsTotalDeleteJob != null)
                    {
                        customerJob.LinkedJobs.Remove(linkedPointsTotalDeleteJob);

                        if (customerJob.LinkedJobs.Count == 0)
                            retVal.Jobs.Remove(customerJob);
                    }
                }
            }

            return retVal;
        }

        protected override string GetTableName(object model)
        {
            var modelType = model.GetType();
            var retVal = base.GetTableName(model);
            // If the base name is PointsTotal for a model in LoyaltyModel's namespace, the result
            // is RHL_PointsTotal. Models from any other namespace keep the base name.
            if (modelType.Namespace == typeof(LoyaltyModel).Namespace)
                return "RHL_" + retVal;
            else
                return retVal;
        }

        private CustomerModel BuildCustomerModel(string o)
        {
            // An account with no row in the Customer table gets Guid.Empty as its sync GUID rather
            // than null.
            var syncGuid = CustomerFactory.GetSyncGuidByAccountNumber(o);

            var retVal = new CustomerModel
            {
                AccountNumber = o,
                SyncGuid = syncGuid ?? System.Guid.Empty
            };

            return retVal;
        }
    }
}

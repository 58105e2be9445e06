namespace MELDADEX.Central.Manager.Services
{
    using System.Collections.Generic;
    using System.Data.SqlClient;

    using MELDADEX.Central.Communication.Generators;
    using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
    using MELDADEX.Central.Models.Item;
    using MELDADEX.Communication.Core.Helpers;
    using MELDADEX.Communication.Core.Models.Jobs;

    /// <summary>
    /// Extension for the server side job generator.
    /// This class is used for some specific functionality when the messages are generated on the central manager side.
    /// </summary>
    public class MELDEZOManagerJobGenerator : MELDEZOServerJobGenerator
    {
        /// <summary>
        /// The central configuration.
        /// </summary>
        private readonly ICentralConfigurationHolder centralConfig;

        /// <summary>
        /// Initializes a new instance of the <see cref="MELDEZOManagerJobGenerator"/> class.
        /// </summary>
        /// <param name="centralConfig">The central configuration.</param>
        public MELDEZOManagerJobGenerator(ICentralConfigurationHolder centralConfig)
        {
            // centralConfig is stored without a null check, and VerifyItemJob reads its Options on
            // every item job, so a null config fails only at that point.
            this.centralConfig = centralConfig;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MELDEZOManagerJobGenerator"/> class.
        /// </summary>
        /// <param name="centralConfig">The central configuration.</param>
        /// <param name="foreignKeyHolder">The foreign key holder.</param>
        public MELDEZOManagerJobGenerator(ICentralConfigurationHolder centralConfig, ForeignKeyHolder foreignKeyHolder)
            : base(foreignKeyHolder)
        {
            this.centralConfig = centralConfig;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MELDEZOManagerJobGenerator"/> class.
        /// </summary>
        /// <param name="centralConfig">The central configuration.</param>
        /// <param name="connection">The connection.</param>
        public MELDEZOManagerJobGenerator(ICentralConfigurationHolder centralConfig, SqlConnection connection)
            : base(connection)
        {
            this.centralConfig = centralConfig;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MELDEZOManagerJobGenerator"/> class.
        /// </summary>
        /// <param name="centralConfig">The central configuration.</param>
        /// <param name="transaction">The transaction.</param>
        public MELDEZOManagerJobGenerator(ICentralConfigurationHolder centralConfig, SqlTransaction transaction)
            : base(transaction)
        {
            this.centralConfig = centralConfig;
        }

        /// <summary>
        /// Handle Item jobs differently.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <param name="model">The model.</param>
        /// <returns>
        /// The job based on the provided data.
        /// </returns>
        protected override IEnumerable<Job> MapJob(JobTemplate template, object model)
        {
            // Only Item jobs take the item-specific path. Any other table, a model that is not an
            // ItemModel, or an ID of zero or less falls through to base.MapJob.
            if (template.Table == "Item")
            {
                var itemModel = model as ItemModel;
                if (itemModel != null && itemModel.ID > 0)
                {
                    // The row is read again from the database by its integer ID, so the job is
                    // built from stored data and not from the values in the model.
                    string processingSql = string.Format("SELECT * FROM [Item] WITH (NOLOCK) WHERE [ID] = {0}", itemModel.ID);
                    // SqlBOGenerator must be an MELDEZOServerSqlBOGenerator here. With any other type
                    // the cast gives null and the call throws.
                    return (this.SqlBOGenerator as MELDEZOServerSqlBOGenerator).MELDEZOManagerMapItemJob(template, processingSql);
                }
            }

            return base.MapJob(template, model);
        }

        /// <summary>
        /// Processes the job immediately when the the job is verified. It is a callback method which can be invoked
        /// when the job is verified. This will usually happen automatically during the import process.
        /// </summary>
        /// <param name="resultJob">The result job.</param>
        protected override void OnVerifyJob(Job resultJob)
        {
            // Base verification runs first, so the ignore flags set below are applied on top of
            // its result.
            base.OnVerifyJob(resultJob);

            if (resultJob.Table == "Item")
            {
                this.VerifyItemJob(resultJob);
            }
        }

        /// <summary>
        /// Verify an item job.
        /// </summary>
        /// <param name="resultJob">The result Job.</param>
        private void VerifyItemJob(Job resultJob)
        {
            // With this option on, the block-sales columns are marked IgnoreForUpdate, so an
            // update keeps the values already stored for the item.
            if (this.centralConfig.Options.DontOverrideItemBlockSales)
            {
                foreach (var field in resultJob.Fields)
                {
                    if (field.Name == "BlockSalesReason" ||
                        field.Name == "BlockSalesAfterDate" ||
                        field.Name == "BlockSalesBeforeDate" ||
                        field.Name == "BlockSalesType" ||
                        field.Name == "BlockSalesScheduleID")
                    {
                        field.IgnoreForUpdate = true;
                    }
                }

                // BlockSalesScheduleID can also appear as a foreign field, so that list is checked
                // as well.
                foreach (var field in resultJob.ForeignFields)
                {
                    if (field.Name == "BlockSalesScheduleID")
                    {
                        field.IgnoreForUpdate = true;
                    }
                }
            }

            // This option works independently of the block-sales option. Either one, both or
            // neither may be set.
            if (this.centralConfig.Options.DontOverrideItemDiscount)
            {
                foreach (var field in resultJob.Fields)
                {
                    if (field.Name == "QuantityDiscountID")
                    {
                        field.IgnoreForUpdate = true;
                    }
                }

                foreach (var field in resultJob.ForeignFields)
                {
                    if (field.Name == "QuantityDiscountID")
                    {
                        field.IgnoreForUpdate = true;
                    }
                }
            }
        }
    }
}

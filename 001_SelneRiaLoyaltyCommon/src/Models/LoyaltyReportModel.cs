/*
 * Holds one report row for a customer account in a loyalty program: the point balance, whether the
 * account is eligible and a remaining amount. It has no parent, children or validation of its own
 * and only carries values, with change notifications and copy support from ModelBase.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.Loyalty.Common.Factories;

    public class LoyaltyReportModel : ModelBase, ICustomerRelatedModel
    {
				protected LoyaltyReportFactory LoyaltyReportFactory { get { return Factory as LoyaltyReportFactory; } } 
        public const string IDProperty = "ID";
        public const string AccountNumberProperty = "AccountNumber";
        public const string LoyaltyProgramIDProperty = "LoyaltyProgramID";
        public const string PointsProperty = "Points";
				public const string EligibleProperty = "Eligible";
				public const string RemainProperty = "Remain";
				
        /// <summary>
        /// Empty rather than null by default, so a fresh row has a usable account number string.
        /// </summary>
        private string accountNumber = string.Empty;

        private Guid iD;

        private Guid loyaltyProgramID;

        /// <summary>
        /// Points and Remain are doubles, so they can hold fractional values.
        /// </summary>
        private double points;
				
				private bool eligible;
				
				private double remain;

				#region Properties

        [Key]
        public Guid ID
        {
            get { return iD; }
            set { if (iD != value) { iD = value; OnPropertyChanged(IDProperty); } }
        }

        public string AccountNumber
        {
            get { return accountNumber; }
            set { if (accountNumber != value) { accountNumber = value; OnPropertyChanged(AccountNumberProperty); } }
        }

        public Guid LoyaltyProgramID
        {
            get { return loyaltyProgramID; }
            set { if (loyaltyProgramID != value) { loyaltyProgramID = value; OnPropertyChanged(LoyaltyProgramIDProperty); } }
        }

        public double Points
        {
            get { return points; }
            set { if (points != value) { points = value; OnPropertyChanged(PointsProperty); } }
        }

        public bool Eligible
        {
            get { return this.eligible; }
            set { if (eligible != value) { eligible = value; OnPropertyChanged(EligibleProperty); } }
        }

        public double Remain
        {
            get { return remain; }
            set { if (remain != value) { remain = value; OnPropertyChanged(RemainProperty); } }
        }
				#endregion

				#region Methods
        /// <summary>
        /// Every data property is copied, but Factory is not, so the copy has no
        /// LoyaltyReportFactory.
        /// </summary>
        protected override IModel OnClone()
        {
            return new LoyaltyReportModel
                   {
                       ID = this.ID, 
                       AccountNumber = this.AccountNumber, 
                       LoyaltyProgramID = this.LoyaltyProgramID,
                       Points = this.Points,
										   Eligible= this.Eligible,
										   Remain = this.Remain,
                   };
        }

        /// <summary>
        /// Any source that is not a LoyaltyReportModel, including a different model type, raises an
        /// exception before any field is touched.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            LoyaltyReportModel lModel = source as LoyaltyReportModel;
            if (lModel == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }
            // Each assignment goes through its setter and raises a change notification only when
            // the value actually differs.
            this.ID = lModel.ID;
            this.AccountNumber = lModel.AccountNumber;
            this.LoyaltyProgramID = lModel.LoyaltyProgramID;
            this.Points = lModel.Points;
						this.Eligible = lModel.Eligible;
						this.Remain = lModel.Remain;

        }

				#endregion
    }
}

/*
 * Pairs a customer group key with a multiplier and stores the pair as text through the
 * ConvertableValueModel base. ToString looks the key up with LoyaltyTransactionModel.GetItemByKey
 * to show the group's name, and shows a deleted-group alert when the lookup returns null.
 * OnValidate keeps the base validation result first and then adds two rules: a group must be
 * chosen and the multiplier must be positive.
 */
namespace SelneRia.Loyalty.Common.Models.Helper
{
    #region Using Directives

    using System;
    using System.ComponentModel;

    using SelneRia.Loyalty.Common.Helpers;
    using SelneRia.Loyalty.Common.Models;
    using SelneRia.Loyalty.Resources;

    #endregion

    [TypeConverter(typeof(ConvertableValueModelTypeConverter<Club>))]

    public class Club : ConvertableValueModel
    {
        #region Fields

        private Guid customerGroup;
        private decimal multiplier;

        #endregion

        /// <summary>
        /// Leaves CustomerGroup as Guid.Empty and Multiplier at 0, and OnValidate rejects both
        /// until they are set.
        /// </summary>
        public Club()
        {
            
        }
        #region Properties

        public Guid CustomerGroup
        {
            get { return this.customerGroup; }
            set
            {
                if (this.customerGroup != value)
                {
                    this.customerGroup = value;
                    this.OnPropertyChanged("CustomerGroup");
                }
            }
        }

        public decimal Multiplier
        {
            get { return this.multiplier; }
            set
            {
                if (this.multiplier != value)
                {
                    this.multiplier = value;
                    this.OnPropertyChanged("Multiplier");
                }
            }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // The lookup runs on every ToString call, so the text follows the group's current name
            // rather than a name captured when the value was set.
            var currentCG = LoyaltyTransactionModel.GetItemByKey<CustomerGroupModel>(this.CustomerGroup);
            if (currentCG != null)
            {
                return string.Format(Strings.ModelDescription_Accelerator_Club, currentCG.Name, this.Multiplier);
            }

            return Strings.Alert_CustomerGroup_Deleted;
        }

        public override string ConvertTo()
        {
            // The Guid is written in its default hyphenated form, which contains no slash, so the
            // separator between the two pieces stays unambiguous; only the multiplier is padded to
            // ten characters. FromString reads the Guid back with Guid.TryParse.
            return string.Format(DataParser.DataSavingCulture, "{0}/{1,10}", this.CustomerGroup, this.Multiplier);
        }

        protected override bool ConvertPropertyFrom(int i, string value)
        {
            switch (i)
            {
                case 0:
                    return this.FromString(value, x => x.CustomerGroup);
                case 1:
                    return this.FromString(value, x => x.Multiplier);
            }

            return false;
        }

        protected override string OnValidate(string propertyName)
        {
            // A non-blank base message wins, so the rules below run only when the base validation
            // passes.
            var message = base.OnValidate(propertyName);
            if (!string.IsNullOrWhiteSpace(message))
            {
                return message;
            }

            switch (propertyName)
            {
                case "CustomerGroup":
                    if (this.CustomerGroup == Guid.Empty)
                    {
                        return Strings.ModelValidation_NotSelectCustomerGroup;
                    }

                    break;

                case "Multiplier":
                    // Zero is rejected as well as negatives: 0m and -1.5m both return the message,
                    // while 0.5m passes.
                    if (this.Multiplier <= 0m)
                    {
                        return Strings.ModelValidation_MultiplierSmallerThanZero;
                    }
                    break;
            }

            // An empty string signals that the property is valid.
            return string.Empty;
        }
        #endregion
    }
}

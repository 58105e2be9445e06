/*
 * Supplies the caption labels for custom fields from the CustomCaption table and copies them onto
 * customer models. PopulateForCustomer reads every caption row once and orders the rows by
 * descending ID. It then fills the fifteen Date, Number and Text caption properties of the
 * customer by calling GetCaptionByCaptionEntityAndStyle once for each style. One shared instance
 * is reached through Instance, which CustomerFactory calls when it creates a customer or loads one
 * in full.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Factories;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Custom caption factory.
    /// </summary>
    internal class CustomCaptionFactory : FactoryBase<ICustomCaption, CustomCaptionModel>, ICustomCaptionFactory
    {
        #region Fields

        /// <summary>
        /// Backing field for Instance; it is set on the first read and reused by every later call.
        /// </summary>
        private static ICustomCaptionFactory instance;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="CustomCaptionFactory"/> class from being created.
        /// </summary>
        private CustomCaptionFactory()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static ICustomCaptionFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CustomCaptionFactory();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        protected override string TableName
        {
            get { return "CustomCaption"; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// When the table has no rows, every caption on the customer is left untouched; otherwise
        /// all fifteen properties are set, to an empty string for a style that has no row.
        /// </summary>
        public void PopulateForCustomer(Core.Shared.Contracts.Models.ICustomer customer)
        {
            var allCustomCaptions = GetAll();
            // Descending ID order makes the lookup below pick the newest row for a style: with
            // Date1 rows of ID 3 and 7, the caption from ID 7 wins.
            allCustomCaptions = allCustomCaptions.OrderByDescending(x => x.ID);
            if (allCustomCaptions != null && allCustomCaptions.Any())
            {
                // The customer argument must not be null here, since its properties are assigned
                // directly.
                customer.CustomDate1Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Date1, allCustomCaptions);
                customer.CustomDate2Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Date2, allCustomCaptions);
                customer.CustomDate3Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Date3, allCustomCaptions);
                customer.CustomDate4Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Date4, allCustomCaptions);
                customer.CustomDate5Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Date5, allCustomCaptions);
                customer.CustomNumber1Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Number1, allCustomCaptions);
                customer.CustomNumber2Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Number2, allCustomCaptions);
                customer.CustomNumber3Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Number3, allCustomCaptions);
                customer.CustomNumber4Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Number4, allCustomCaptions);
                customer.CustomNumber5Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Number5, allCustomCaptions);
                customer.CustomText1Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Text1, allCustomCaptions);
                customer.CustomText2Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Text2, allCustomCaptions);
                customer.CustomText3Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Text3, allCustomCaptions);
                customer.CustomText4Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Text4, allCustomCaptions);
                customer.CustomText5Caption = GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle.Text5, allCustomCaptions);
            }
        }

        public void PopulateForItem(Core.Shared.Contracts.Models.IItem item)
        {
        }

        /// <summary>
        /// Returns the Caption of the first row whose Style matches, so the order of the input
        /// decides which of several rows is used; a null or empty sequence, or no matching row,
        /// gives an empty string rather than null.
        /// </summary>
        public string GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle customCaptionStyle, IEnumerable<SelneRia.POS.Core.Shared.Contracts.Models.ICustomCaption> allCustomCaptions)
        {
            if (allCustomCaptions != null && allCustomCaptions.Any())
            {
                var customCaption = allCustomCaptions.FirstOrDefault(x => x.Style == customCaptionStyle);
                if (customCaption == null)
                {
                    return string.Empty;
                }

                return customCaption.Caption;
            }

            return string.Empty;
        }

        #endregion Methods
    }
}

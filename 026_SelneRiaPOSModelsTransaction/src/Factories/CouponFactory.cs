/*
 * Looks up coupons in the Coupon table through the FactoryBase helpers, behind a lazily created
 * single instance. ValidateNumber only checks whether a number exists, while GetByNumber loads the
 * first matching row as a model.
 */
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Helpers;
using SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.POS.Models.Transaction.Factories
{
    class CouponFactory : FactoryBase<ICoupon, CouponModel>, ICouponFactory
    {
        private static ICouponFactory instance;

        private CouponFactory()
            : base()
        {
        }

        public static ICouponFactory Instance
        {
            get
            {
                // Lazy creation without a lock: the instance is built on the first read of this
                // property.
                if (instance == null)
                {
                    instance = new CouponFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            get
            {
                return "Coupon";
            }
        }

        public bool ValidateNumber(string number)
        {
            // Special characters are stripped before the lookup, so only the cleaned number is
            // compared; GetByNumber does not strip them.
            number = StringHelper.RemoveSpecialCharacters(number);
            var cmd = new SqlCommand("SELECT CAST(CASE WHEN EXISTS(SELECT 1 FROM[dbo].[Coupon] where [CouponNumber] = @CouponNumber) THEN 1 ELSE 0 END AS BIT)");
            cmd.Parameters.AddWithValue("@CouponNumber", number ?? string.Empty);
            var result = OnExecuteScalar(cmd);

            // The BIT result converts to the text "True" or "False", so only an existing coupon
            // gives true.
            return ((result != null) && (result.ToString() == "True"));
        }

        public ICoupon GetByNumber(string couponNumber)
        {
            var cmd = new SqlCommand("SELECT TOP(1) * FROM[Coupon] WHERE [CouponNumber] = @CouponNumber");
            cmd.Parameters.AddWithValue("@CouponNumber", couponNumber ?? string.Empty);
            return OnGetFirstModel(cmd);
        }
    }
}

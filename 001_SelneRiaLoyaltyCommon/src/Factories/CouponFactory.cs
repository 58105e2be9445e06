/*
 * Exposes the POS Coupon table and finds a coupon by ID among the loaded models, comparing with
 * Equals.
 */
using SelneRia.CustomExtension.Framework.Data;
using System;
using System.Linq;
using SelneRia.Loyalty.Common.PosModels;

namespace SelneRia.Loyalty.Common.Factories
{
    public class CouponFactory : LoyaltyFactoryBase<CouponModel>
    {
        /// <summary>
        /// Overrides the base factory's ShouldInsertKey with false for coupons.
        /// </summary>
        public override bool ShouldInsertKey
        {
            get { return false; }
        }

        #region FactoryBase

        protected override string GetTableName()
        {
            return "Coupon";
        }

        protected override CouponModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        } 

        #endregion
    }
}

/*
 * Reports use of discount features to Exceptionless through the Logger when the TrackingPOS
 * setting is on. Transaction, current-item and all-items discounts each have two methods. One
 * reports only listed discount methods; the other reports whenever a dialog result converts to
 * true. Every method returns true only when a report was sent. It returns false when tracking is
 * off or the case does not qualify, and it logs any exception instead of throwing, returning
 * false.
 */
using System;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class MELDADEXExceptionlessFeatureUsageFactory : IRMHExceptionlessFeatureUsageFactory
    {
        private static IRMHExceptionlessFeatureUsageFactory instance = null;

        private MELDADEXExceptionlessFeatureUsageFactory()
        {
            
        }

        public static IRMHExceptionlessFeatureUsageFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new MELDADEXExceptionlessFeatureUsageFactory();

                return instance;
            }
        }

        /// <summary>
        /// Reports only the five listed transaction discount types. Any other value returns false
        /// without logging.
        /// </summary>
        public bool SubmitFeatureDiscountForTransaction(TransactionDiscountType transactionDiscountType)
        {
            try
            {
                if (RHSettings.TrackingPOS)
                {
                    if (transactionDiscountType == TransactionDiscountType.AmountOff ||
                        transactionDiscountType == TransactionDiscountType.Combined ||
                        transactionDiscountType == TransactionDiscountType.Override ||
                        transactionDiscountType == TransactionDiscountType.PercentOff ||
                        transactionDiscountType == TransactionDiscountType.PriceGroup)
                    {
                        // The message carries the enum member name, e.g. "Discount For
                        // Transaction: PercentOff". Enum.GetName returns null for a value with no
                        // named member, which leaves just the prefix.
                        Logger.SubmitExceptionlessForTrackingPOSFeature("Discount For Transaction: " + Enum.GetName(typeof(TransactionDiscountType), transactionDiscountType));
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, with logToExceptionless set, instead of propagating, so a
                // tracking failure does not break the calling discount flow.
                Logger.WriteErrorWithoutPopError(ex, logToExceptionless: true);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Reports the given discount type whenever result converts to true, whatever the type. A
        /// null result converts to false. A value Convert.ToBoolean cannot handle, such as the
        /// string "yes", throws; the exception is logged and the method returns false.
        /// </summary>
        public bool SubmitFeatureDiscountForTransactionByResultDialog(TransactionDiscountType transactionDiscountType, object result)
        {
            try
            {
                if (RHSettings.TrackingPOS)
                {
                    if (Convert.ToBoolean(result))
                    {
                        Logger.SubmitExceptionlessForTrackingPOSFeature("Discount For Transaction: " + Enum.GetName(typeof(TransactionDiscountType), transactionDiscountType));
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteErrorWithoutPopError(ex, logToExceptionless: true);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as the transaction method, with its own five qualifying item discount
        /// methods. Any other method returns false.
        /// </summary>
        public bool SubmitFeatureDiscountForCurrentItem(DiscountItemMethod discountItemMethod)
        {
            try
            {
                if (RHSettings.TrackingPOS)
                {
                    if (discountItemMethod == DiscountItemMethod.AmountOff ||
                        discountItemMethod == DiscountItemMethod.CustomAmountOff ||
                        discountItemMethod == DiscountItemMethod.CustomPercentOff ||
                        discountItemMethod == DiscountItemMethod.CustomPrice ||
                        discountItemMethod == DiscountItemMethod.PercentOff)
                    {
                        // The message prefix "Discount For Current Item: " separates these reports
                        // from the transaction ones.
                        Logger.SubmitExceptionlessForTrackingPOSFeature("Discount For Current Item: " + Enum.GetName(typeof(DiscountItemMethod), discountItemMethod));
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteErrorWithoutPopError(ex, logToExceptionless: true);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Dialog variant for the current item: the method itself is not checked, only whether
        /// result converts to true.
        /// </summary>
        public bool SubmitFeatureDiscountForCurrentItemByResultDialog(DiscountItemMethod discountItemMethod, object result)
        {
            try
            {
                if (RHSettings.TrackingPOS)
                {
                    if (Convert.ToBoolean(result))
                    {
                        Logger.SubmitExceptionlessForTrackingPOSFeature("Discount For Current Item: " + Enum.GetName(typeof(DiscountItemMethod), discountItemMethod));
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteErrorWithoutPopError(ex, logToExceptionless: true);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Reports only the five listed all-items methods. Any other value returns false without
        /// logging.
        /// </summary>
        public bool SubmitFeatureDiscountForAllItems(DiscountAllItemsMethod allItemsDiscount)
        {
            try
            {
                if (RHSettings.TrackingPOS)
                {
                    if (allItemsDiscount == DiscountAllItemsMethod.AmountOff ||
                        allItemsDiscount == DiscountAllItemsMethod.CustomAmountOff ||
                        allItemsDiscount == DiscountAllItemsMethod.CustomPercentOff ||
                        allItemsDiscount == DiscountAllItemsMethod.CustomPrice ||
                        allItemsDiscount == DiscountAllItemsMethod.PercentOff)
                    {
                        Logger.SubmitExceptionlessForTrackingPOSFeature("Discount For All Item: " + Enum.GetName(typeof(DiscountAllItemsMethod), allItemsDiscount));
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteErrorWithoutPopError(ex, logToExceptionless: true);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Dialog variant for all items, following the same result conversion rules as the
        /// transaction dialog method.
        /// </summary>
        public bool SubmitFeatureDiscountForAllItemsByResultDialog(DiscountAllItemsMethod allItemsDiscount, object result)
        {
            try
            {
                if (RHSettings.TrackingPOS)
                {
                    if (Convert.ToBoolean(result))
                    {
                        Logger.SubmitExceptionlessForTrackingPOSFeature("Discount For All Items: " + Enum.GetName(typeof(DiscountAllItemsMethod), allItemsDiscount));
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteErrorWithoutPopError(ex, logToExceptionless: true);
                return false;
            }
            return false;
        }
    }
}

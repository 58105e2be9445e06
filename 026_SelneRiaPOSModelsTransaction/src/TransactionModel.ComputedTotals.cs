/*
 * Computes a transaction's money and quantity figures on every read, from its item and tender
 * collections, without caching. Price figures branch on Configuration.TaxSystem: VAT totals add
 * tax to the rounded price sum, Retail subtotals subtract tax from it, and any other tax system
 * yields zero. The voucher figures share one gift-certificate filter, GetVouchers, and follow the
 * same VAT/Retail pattern. The remaining members hold reason codes and order deposits, some of
 * which raise property-change notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;

namespace SelneRia.POS.Models.Transaction {

	public partial class TransactionModel : BaseModel, ITransaction {
        /// <summary>
        /// Each line's ExtendedPrice is rounded to EffectivePriceDecimalRound before summing, and
        /// the sum is then rounded to PriceDecimalRound. For example, with both set to 2, lines of
        /// 1.005 and 2.005 become 1.01 + 2.01 = 3.02, whereas rounding only the sum of 3.010 would
        /// give 3.01.
        /// </summary>
        public decimal Transaction_Total => Configuration.TaxSystem == TaxSystem.VAT
                                                ? Math.Round(TransactionItemCollection.Sum(ti => Math.Round(ti.ExtendedPrice, GlobalParameters.EffectivePriceDecimalRound, MidpointRounding.AwayFromZero)), PriceDecimalRound, MidpointRounding.AwayFromZero) + Transaction_SalesTaxTotal
                                                : Configuration.TaxSystem == TaxSystem.Retail
                                                    ? Math.Round(TransactionItemCollection.Sum(ti => Math.Round(ti.ExtendedPrice, GlobalParameters.EffectivePriceDecimalRound, MidpointRounding.AwayFromZero)), PriceDecimalRound, MidpointRounding.AwayFromZero)
                                                    : 0;

        /// <summary>
        /// Sums only lines whose Item is discountable, reading Item on every line, and rounds once
        /// over raw ExtendedPrice and TaxAmount rather than per line.
        /// </summary>
        private decimal _transaction_Total_WithoutNotDiscountableItem => Configuration.TaxSystem == TaxSystem.VAT
		   ? Math.Round(TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable).Sum(ti => ti.ExtendedPrice), PriceDecimalRound, MidpointRounding.AwayFromZero) + Math.Round(TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable).Sum(ti => ti.TaxAmount), PriceDecimalRound, MidpointRounding.AwayFromZero)
		   : Configuration.TaxSystem == TaxSystem.Retail
			   ? Math.Round(TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable).Sum(ti => ti.ExtendedPrice), PriceDecimalRound, MidpointRounding.AwayFromZero)
			   : 0;

		public int PriceDecimalRound => GlobalParameters.PriceDecimalRound;

		/// <summary>
		/// Paired with Transaction_Total so that Total minus SubTotal equals
		/// Transaction_SalesTaxTotal in both systems. Under VAT the subtotal is the rounded price
		/// sum and tax is added on top; under Retail the total is that sum and the tax is taken
		/// out.
		/// </summary>
		public decimal Transaction_SubTotal => Configuration.TaxSystem == TaxSystem.VAT
		   ? Math.Round(TransactionItemCollection.Sum(ti => Math.Round(ti.ExtendedPrice, GlobalParameters.EffectivePriceDecimalRound, MidpointRounding.AwayFromZero)), PriceDecimalRound, MidpointRounding.AwayFromZero)
		   : Configuration.TaxSystem == TaxSystem.Retail
			   ? Math.Round(TransactionItemCollection.Sum(ti => Math.Round(ti.ExtendedPrice, GlobalParameters.EffectivePriceDecimalRound, MidpointRounding.AwayFromZero)), PriceDecimalRound, MidpointRounding.AwayFromZero) - Transaction_SalesTaxTotal
			   : 0;

		/// <summary>
		/// Mirrors the public subtotal, restricted to discountable items, with tax taken from those
		/// same lines' TaxAmount.
		/// </summary>
		private decimal _transaction_SubTotal_WithoutNotDiscountableItem => Configuration.TaxSystem == TaxSystem.VAT
		   ? Math.Round(TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable).Sum(ti => ti.ExtendedPrice), PriceDecimalRound, MidpointRounding.AwayFromZero)
		   : Configuration.TaxSystem == TaxSystem.Retail
			   ? Math.Round(TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable).Sum(ti => ti.ExtendedPrice), PriceDecimalRound, MidpointRounding.AwayFromZero) - Math.Round(TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable).Sum(ti => ti.TaxAmount), PriceDecimalRound, MidpointRounding.AwayFromZero)
			   : 0;

		/// <summary>
		/// Unrounded sum of per-line commission.
		/// </summary>
		public decimal Transaction_Commission => TransactionItemCollection.Sum(ti => ti.Commission);

		public decimal Transaction_TotalTendered {
			get {
				// If TenderEntryCollection is null the result is 0, even for float or paid-out
				// entries.
				if (TenderEntryCollection != null) {
					var sum = TenderEntryCollection.Sum(x => x.AmountInCurrentCulture);
					// For these two transaction types, the tender sum is discarded and replaced by
					// the opening or closing amounts.
					if (_transactionType == TransactionType.FloatEntry) {
						sum = Transaction_OpeningAmounts.Sum(x => x.AmountInCurrentCulture);
					} else if (_transactionType == TransactionType.PaidOutEntry) {
						sum = Transaction_ClosingAmounts.Sum(x => x.AmountInCurrentCulture);
					}
					return sum;
				}
				return 0;
			}
		}

		public decimal Transaction_RoundingError => TenderEntryCollection.Sum(ti => ti.RoundingError);
		public decimal Transaction_DebitSurcharge => TenderEntryCollection.Sum(ti => ti.DebitSurcharge);

		/// <summary>
		/// Selects gift-certificate lines. When Transaction_IsRecbraneNiader is set, Order keeps
		/// lines with positive quantity, Quotation keeps pick-up lines, and any other save type
		/// returns null, which the voucher properties turn into zero. Otherwise every
		/// gift-certificate line counts. The query is lazy and is re-run by each Any and Sum.
		/// </summary>
		private IEnumerable<ITransactionItem> GetVouchers() {
			if (Transaction_IsRecbraneNiader) {
				switch (OrderSaveType) {
					case OrderSaveType.Order:
						return TransactionItemCollection.Where(x => x.Item != null && x.Item.ItemType == ItemType.GiftCertificate && x.Quantity > 0d);
					case OrderSaveType.Quotation:
						return TransactionItemCollection.Where(x => x.Item != null && x.Item.ItemType == ItemType.GiftCertificate && x.IsPickUp);
					default:
						return null;
				}
			} else {
				return TransactionItemCollection.Where(x => x.Item != null && x.Item.ItemType == ItemType.GiftCertificate);
			}
		}

		public decimal Transaction_TotalVouchers {
			get {
				IEnumerable<ITransactionItem> vouchers = GetVouchers();
				if (vouchers == null || !vouchers.Any()) {
					return decimal.Zero;
				}
				// Under VAT, voucher tax is added on top, as in Transaction_Total.
				return Configuration.TaxSystem == TaxSystem.VAT
				   ? Math.Round(vouchers.Sum(ti => ti.ExtendedPrice), PriceDecimalRound, MidpointRounding.AwayFromZero) + Transaction_TotalTaxVouchers
				   : Configuration.TaxSystem == TaxSystem.Retail
					   ? Math.Round(vouchers.Sum(ti => ti.ExtendedPrice), PriceDecimalRound, MidpointRounding.AwayFromZero)
					   : 0;
			}
		}

		public decimal Transaction_TotalTaxVouchers {
			get {
				IEnumerable<ITransactionItem> vouchers = GetVouchers();
				if (vouchers == null || !vouchers.Any()) {
					return decimal.Zero;
				}
				return Math.Round(vouchers.Sum(ti => ti.TaxAmount), PriceDecimalRound, MidpointRounding.AwayFromZero);
			}
		}

		public decimal Transaction_SubTotalVouchers {
			get {
				IEnumerable<ITransactionItem> vouchers = GetVouchers();
				if (vouchers == null || !vouchers.Any()) {
					return decimal.Zero;
				}
				// Under Retail, voucher tax is subtracted, so SubTotalVouchers plus
				// TotalTaxVouchers equals TotalVouchers in both systems.
				return Configuration.TaxSystem == TaxSystem.VAT
				   ? Math.Round(vouchers.Sum(ti => ti.ExtendedPrice), PriceDecimalRound, MidpointRounding.AwayFromZero)
				   : Configuration.TaxSystem == TaxSystem.Retail
					   ? Math.Round(vouchers.Sum(ti => ti.ExtendedPrice), PriceDecimalRound, MidpointRounding.AwayFromZero) - Transaction_TotalTaxVouchers
					   : 0;
			}
		}

		public decimal Transaction_CashBackSurchargeTotal => TenderEntryCollection.Sum(ti => ti.CashBackSurcharge);

		/// <summary>
		/// Quantity is a double and is cast to decimal before multiplying by Cost.
		/// </summary>
		public decimal Transaction_COGS => TransactionItemCollection.Sum(ti => ti.Cost * (decimal)ti.Quantity);

		public decimal Transaction_VouchersSold => Transaction_TotalVouchers;

		public ITransactionDiscountMethod Transaction_DiscountMethod {
			get; set;
		}

		public decimal Transaction_Savings => Transaction_DiscountTotal;

		public decimal Transaction_DiscountTotal {
			get {
				if (TransactionItemCollection.Count > 0) {
					return (TransactionItemCollection.Sum(x => x.Discount));
				}
				return 0;
			}
		}
		public DateTime Transaction_Time { get; set; }

		public double Transaction_TotalQuantity {
			get {
				if (TransactionItemCollection != null && TransactionItemCollection.Count > 0) {
					// Counts units on back order and RTD alongside the sold quantity.
					return TransactionItemCollection.Sum(x => x.Quantity + x.QuantityOnBackOrder + x.QuantityRTD);
				}
				return 0;
			}
		}

		public double Transaction_ItemCount {
			get {
				if (TransactionItemCollection != null && TransactionItemCollection.Count > 0) {
					// Non-weight lines with a whole combined quantity add that quantity,
					// fractional non-weight lines add 1 each, and weight items add 1 each. For
					// example, quantities 3 and 2.5 plus one weight item give 3 + 1 + 1 = 5. Abs
					// is applied to the summed whole quantities, so -2 and 3 net to 1.
					var quantity = Math.Abs(TransactionItemCollection.Where(x => !x.IsWeightItem && ((x.Quantity + x.QuantityOnBackOrder + x.QuantityRTD) % 1) == 0).Sum(x => x.Quantity + x.QuantityOnBackOrder + x.QuantityRTD));
					var parcel = Math.Abs(TransactionItemCollection.Where(x => !x.IsWeightItem && ((x.Quantity + x.QuantityOnBackOrder + x.QuantityRTD) % 1) != 0).Count());
					var cnt = Math.Abs(TransactionItemCollection.Where(x => x.IsWeightItem).Count());
					return cnt + quantity + parcel;
				} else {
					return 0;
				}
			}
		}

		/// <summary>
		/// Only tenders with a positive Amount are checked, so a tender that requires a signature
		/// but has zero or negative amount does not trigger one.
		/// </summary>
		public bool Transaction_IsSignatureRequired => TenderEntryCollection.Where(x => x.Amount > decimal.Zero).Any(ti => ti.Tender.SignatureRequired);

		public Dictionary<int, string> CustomReceiptMessages { get; set; }
		public Dictionary<int, System.Collections.IList> CustomReceiptData { get; set; }
		public IReasonCode Transaction_ReturnReasonCode { get; set; }
		public IReasonCode Transaction_TaxChangeReasonCode { get; set; }
		public IReasonCode Transaction_NoSaleReasonCode { get; set; }

		public IReasonCode Drop_ReasonCode {
			get { return _dropReasonCode; }
			set {
				// Raises a change notification only when the reference actually changes.
				if (_dropReasonCode != value) {
					_dropReasonCode = value;
					NotifyPropertyChanged(nameof(Drop_ReasonCode));
				}
			}
		}

		public System.Collections.ObjectModel.ObservableCollection<SelneRia.POS.Core.Shared.Contracts.Models.IReasonCode> ReasonCodes { get; set; }
		public decimal Order_PreviousDeposit {
			get {
				return _previousDeposit;
			}
			set {
				// Math.Round with two arguments uses banker's rounding, so 1.005 becomes 1.00,
				// unlike the AwayFromZero rounding used by the totals. It also ignores
				// PriceDecimalRound and notifies on every set.
				_previousDeposit = Math.Round(value, 2);
				NotifyPropertyChanged(nameof(Order_PreviousDeposit));
			}
		}
		public decimal Order_TotalDeltaDepositRedeem {
			get {
				return _orderTotalDeltaDeposit;
			}
			set {
				// Same two-decimal banker's rounding and unconditional notification as
				// Order_PreviousDeposit.
				_orderTotalDeltaDeposit = Math.Round(value, 2);
				NotifyPropertyChanged(nameof(Order_TotalDeltaDepositRedeem));
			}
		}
	}
}

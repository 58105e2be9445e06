/*
 * Base for models saved as slash-separated text. Subclasses write the text in ConvertTo and read
 * each piece by position in ConvertPropertyFrom, while ConvertFrom splits the text and drives the
 * reading. Subclasses that resolve codes use the lazily fetched LoyaltyTransactionModel, which
 * throws when no such service is registered.
 */
using System;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Transactions;

namespace SelneRia.Loyalty.Common.Models.Helper
{
	public abstract class ConvertableValueModel : ModelBase
	{
		private LoyaltyTransactionModel loyaltyTransactionModel;

		public abstract string ConvertTo();

		protected abstract bool ConvertPropertyFrom(int i, string value);

		protected LoyaltyTransactionModel LoyaltyTransactionModel
		{
			get
			{
				if (this.loyaltyTransactionModel == null)
				{
					if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
					{
						this.loyaltyTransactionModel =
							ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel;
					}
					else
					{
						throw new Exception("The LoyaltyTransactionModel have not registered yet.");
					}
				}
				return this.loyaltyTransactionModel;
			}
		}

		public ConvertableValueModel ConvertFrom(string value)
		{
			var values = value.Split('/');
			if (values.Length > 0)
			{
				for (var i = 0; i < values.Length; i++)
				{
					// If any piece is rejected, such as a third piece for a two-field model, a
					// fresh default instance of the concrete type is returned and the partly
					// updated one is dropped.
					if (!this.ConvertPropertyFrom(i, values[i]))
					{
						return Activator.CreateInstance(this.GetType()) as ConvertableValueModel;
					}
				}
			}
			return this;
		}
	}
}

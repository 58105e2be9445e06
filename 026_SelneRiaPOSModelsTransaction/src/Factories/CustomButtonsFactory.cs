/*
 * Provides one shared, cached factory for the CustomButtons table. Its full listing is returned
 * sorted by button number instead of in the order the base class loads it.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.POS.Models.Transaction.Factories
{
	public class CustomButtonsFactory : CacheableFactoryBase<ICustomButtons, CustomButtonsModel>, ICustomButtonsFactory
	{
		private static ICustomButtonsFactory instance = null;

		private CustomButtonsFactory()
		{
			// Both flags are set before the instance is handed out, so every caller gets a factory
			// with database-timestamp synchronization off and IsIgnoreSynchronizeCache on.
			SynchronizeUsingDBTimeStamp = false;
			this.IsIgnoreSynchronizeCache = true;

		}

		public static ICustomButtonsFactory Instance
		{
			get
			{
				if (instance == null)
					instance = new CustomButtonsFactory();

				return instance;
			}
		}

		protected override string TableName
		{
			get { return "CustomButtons"; }
		}

		protected override IEnumerable<ICustomButtons> OnGetAll()
		{
			// Sorts ascending by Number after the base load, so callers see buttons in numeric
			// order.
			return base.OnGetAll().OrderBy(o => o.Number);
		}
	}
}

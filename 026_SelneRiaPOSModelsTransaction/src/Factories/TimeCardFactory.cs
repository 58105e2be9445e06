/*
 * Exposes one lazily created factory instance bound to the TimeCard table. Every data operation
 * comes from FactoryBase; this class supplies only the table name.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
	internal class TimeCardFactory : FactoryBase<ITimeCard, TimeCardModel>, ITimeCardFactory
	{
		private static ITimeCardFactory instance;

		private TimeCardFactory()
		{ }

		public static ITimeCardFactory Instance
		{
			get
			{
				if (instance == null)
					instance = new TimeCardFactory();

				return instance;
			}
		}

		protected override string TableName { get { return "TimeCard"; } }

	}
}

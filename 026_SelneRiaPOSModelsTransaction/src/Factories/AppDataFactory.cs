/*
 * Exposes one lazily created factory instance bound to the RR_AppData table. Every data operation
 * comes from FactoryBase; this class supplies only the table name and the single instance.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.POS.Models.Transaction.Factories
{
	internal class AppDataFactory : FactoryBase<IAppData, AppDataModel>, IAppDataFactory
	{
		private static AppDataFactory instance;

		private AppDataFactory()
		{ }

		public static AppDataFactory Instance
		{
			get
			{
				if (instance == null)
					instance = new AppDataFactory();

				return instance;
			}
		}

		protected override string TableName { get { return "RR_AppData"; } }
	}
}

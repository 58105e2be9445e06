/*
 * Gives one shared, cached factory over the TaskPad table, with lookup by ID delegated to the base
 * OnGetByID.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
	internal class TaskPadFactory : CacheableFactoryBase<ITaskPad, TaskPadModel>, ITaskPadFactory
	{
		private static TaskPadFactory instance = null;

		private TaskPadFactory()
		{
			SynchronizeUsingDBTimeStamp = false;
			this.IsIgnoreSynchronizeCache = true;
		}

		public static TaskPadFactory Instance
		{
			get
			{
				if (instance == null)
					instance = new TaskPadFactory();

				return instance;
			}
		}

		protected override string TableName
		{
			get { return "TaskPad"; }
		}

		public ITaskPad GetByID(int id)
		{
			// The base class decides whether this is served from the cache and what a missing ID
			// returns.
			return OnGetByID(id);
		}
	}
}

/*
 * Supplies one shared, cached factory over the TaskpadButtons table and filters the cached buttons
 * by the task pad they belong to.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System.Collections.ObjectModel;
using System.Linq;

namespace SelneRia.POS.Models.Transaction.Factories
{
	internal class TaskPadButtonFactory : CacheableFactoryBase<ITaskPadButton, TaskPadButtonModel>, ITaskPadButtonFactory
	{
		private static ITaskPadButtonFactory instance = null;

		private TaskPadButtonFactory()
		{
			SynchronizeUsingDBTimeStamp = false;
			this.IsIgnoreSynchronizeCache = true;
		}

		public static ITaskPadButtonFactory Instance
		{
			get
			{
				if (instance == null)
					instance = new TaskPadButtonFactory();

				return instance;
			}
		}

		protected override string TableName
		{
			get { return "TaskpadButtons"; }
		}

		public ObservableCollection<ITaskPadButton> GetByTaskPad(int taskPadID)
		{
			// Filters the in-memory cache rather than querying, so results reflect the cache as
			// last loaded. An unknown ID gives an empty collection, and each call returns a new
			// ObservableCollection.
			return new ObservableCollection<ITaskPadButton>(AllCachedModels.Where(o => o.TaskpadID == taskPadID));
		}
	}
}

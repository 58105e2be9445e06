using System;
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The worksheets the wizard made, each with its store row. Any kind of worksheet (purchase
    /// order, transfer ...) can be added.
    /// </summary>
    public class WorksheetsAndStoresList : List<Tuple<WorksheetModel, WorksheetStoreModel>>
    {
        public void Add<T>(Tuple<T, WorksheetStoreModel> worksheetAndStore) where T : WorksheetModel
        {
            base.Add(Tuple.Create((WorksheetModel)worksheetAndStore.Item1, worksheetAndStore.Item2));
        }
    }
}

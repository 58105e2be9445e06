/*
 * Declares one read-write DataSet property, MatrixItemsList, for the item class view.
 */
using System.Data;

namespace MELDADEX.Central.Manager.ViewModels
{
	public interface IItemClassViewModel
	{
		DataSet MatrixItemsList { get; set; }
	}
}

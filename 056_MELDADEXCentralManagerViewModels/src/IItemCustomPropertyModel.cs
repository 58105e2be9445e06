/*
 * Declares a custom item property contract that carries every member of IBaseToolbarViewModel and
 * IBaseViewModel. It adds an ID, a name, an integer type code, an inactive flag, a list value, the
 * IdAndName type choices, and a combo-enabled flag.
 */
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IItemCustomPropertyModel:IBaseToolbarViewModel, IBaseViewModel
    {
        #region Properties
		int ID { get; set; }
		string Name { get; set; }
		int Type { get; set; }
		bool Inactive { get; set; }
		string ListValue { get; set; }
        IdAndName[] ItemCustomPropertyType { get; set; }
        bool TypeComboBoxEnabled { get; set; }
        #endregion
    } 
}

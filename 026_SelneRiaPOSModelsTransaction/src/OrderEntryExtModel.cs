using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;


namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// Declares no members, so PropertyChanged and all data must come from BaseExtModel for this to
    /// compile.
    /// </summary>
    public class OrderEntryExtModel : BaseExtModel, IOrderEntryExt, INotifyPropertyChanged
    {
        // private fields

        // public properties

        // construction code

        // event handlers

        // public methods

        // commands

        // private methods
    }
}

/*
 * A dialog host: ShowDialog shows an IRHControl and returns an object result, and Close ends it
 * with a result. GetDialogWindow exposes the Telerik RadWindow, alongside DialogType and
 * ViewModelType.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Core.Shared.BaseDialogs
{
    public interface IRHDialog
    {
        object DialogResult { get; set; }

        object ShowDialog(IRHControl control);

        void Close(object dialogResult);

        RadWindow GetDialogWindow();

        DialogTypeEnum DialogType { get; set; }

        Type ViewModelType { get; set; }
    }
}

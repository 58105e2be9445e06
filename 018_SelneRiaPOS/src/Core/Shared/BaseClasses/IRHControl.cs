/*
 * Dialog content: a UIElement that gets its setup through Init, shows itself through ShowDialog
 * and keeps its outcome in DialogResult.
 */
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using System.Windows;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public interface IRHControl
    {
        UIElement ContentControl { get; }

        void Init(InitRHDialogArgument argument);

        object DialogResult { get; set; }

        void ShowDialog();
    }
}

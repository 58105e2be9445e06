/*
 * Dialog view implementing IEmailJournalControl that loads its XAML layout and hands the base
 * class an EmailJournalViewModel. It carries no Export attribute, so MEF does not discover this
 * class by that contract.
 */
using SelneRia.POS.Core.Shared.BaseClasses;

using SelneRia.POS.Core.Shared.MetaData;
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Views;
using System.Windows;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.Windows.Media.Effects;
using SelneRia.POS.Core.Controls;
using Telerik.Windows.Controls;


namespace SelneRia.POS.Views.Dialogs.Views
{
    public partial class EmailJournalControl : BaseRHControl, IEmailJournalControl
    {
        public EmailJournalControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a fresh view model on every call.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new EmailJournalViewModel();
        }

    }
}

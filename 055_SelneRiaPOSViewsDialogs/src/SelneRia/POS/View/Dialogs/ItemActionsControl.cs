using Telerik.Windows.Controls;
namespace SelneRia.POS.View.Dialogs
{
    using System.Windows.Markup;
    using System.ComponentModel.Composition;

    using SelneRia.POS.Views.Dialogs.ViewModels;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Views;
    using SelneRia.POS.Core.Shared.MetaData;
    using SelneRia.POS.Core.Extensions;

    /// <summary>
    /// Interaction logic for ItemActionsControl.xaml
    /// </summary>
    [Export(typeof(IItemActionsControl))]
    [ExtensionMetadata("ItemActionsControl", "ItemActionsControl", "SelneRia", "DD2D7515-B82D-458F-AC96-12806853FDBB")]
    public class ItemActionsControl : BaseRHControl, IItemActionsControl, IComponentConnector
    {
        internal NumberTextBox txtChangeQuantity;
        internal CurrencyTextBox txtChangePrice;
        internal CurrencyTextBox txtChangeExtendedPrice;
        internal System.Windows.Controls.TextBox txtOverrideDescription;

        private bool _contentLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemActionsControl"/> class.
        /// </summary>
        public ItemActionsControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Create the view model
        /// </summary>
        /// <returns>ItemActionsControl view model</returns>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new ItemActionsViewModel();
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocator = new System.Uri("/SelneRia.POS.Views.Dialogs;component/views/itemactionscontrol.xaml", System.UriKind.Relative);

#pragma warning disable 1634, 1691
            System.Windows.Application.LoadComponent(this, resourceLocator);

#pragma warning restore 1634, 1691
        }

        /// <summary>
        /// Creates a delegate of the given type bound to the named handler of this control.
        /// </summary>
        /// <param name="delegateType">delegate type</param>
        /// <param name="handler">handler name</param>
        /// <returns>the created delegate</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        #region IComponentConnector implementation

        /// <summary>
        /// Connect
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="target">traget</param>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.txtChangeQuantity = ((NumberTextBox)(target));
                    return;
                case 2:
                    this.txtChangePrice = ((CurrencyTextBox)(target));
                    return;
                case 3:
                    this.txtChangeExtendedPrice = ((CurrencyTextBox)(target));
                    return;
                case 4:
                    this.txtOverrideDescription = ((System.Windows.Controls.TextBox)(target));
                    return;
            }
            this._contentLoaded = true;
        }

        #endregion IComponentConnector implementation
    }
}

using Telerik.Windows.Controls;
namespace SelneRia.POS.View.Dialogs
{
    using System.ComponentModel.Composition;
    using System.Windows.Markup;

    using SelneRia.POS.Views.Dialogs.ViewModels;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Views;
    using SelneRia.POS.Core.Shared.MetaData;

    /// <summary>
    /// Interaction logic for ItemOutOfStockControl.xaml
    /// </summary>
    [Export(typeof(IItemOutOfStockControl))]
    [ExtensionMetadata("ItemOutOfStockControl", "ItemOutOfStockControl", "SelneRia", "DD2D7515-B82D-458F-AC96-12806853FDBB")]
    public class ItemOutOfStockControl : BaseRHControl, IItemOutOfStockControl, IComponentConnector
    {
        internal RadButton btnAcceptRequested;
        internal RadButton btnSubstitute;
        internal RadButton btnBackOrder;
        internal RadButton btnCancel;

        private bool _contentLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemOutOfStockControl"/> class.
        /// </summary>
        public ItemOutOfStockControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Create the view model
        /// </summary>
        /// <returns>ItemOutOfStockControl view model</returns>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new ItemOutOfStockViewModel();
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
            System.Uri resourceLocator = new System.Uri("/SelneRia.POS.Views.Dialogs;component/views/itemoutofstockcontrol.xaml", System.UriKind.Relative);
            
#pragma warning disable 1634, 1691
            System.Windows.Application.LoadComponent(this, resourceLocator);
            
#pragma warning restore 1634, 1691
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
                    this.btnAcceptRequested = ((RadButton)(target));
                    return;
                case 2:
                    this.btnSubstitute = ((RadButton)(target));
                    return;
                case 3:
                    this.btnBackOrder = ((RadButton)(target));
                    return;
                case 4:
                    this.btnCancel = ((RadButton)(target));
                    return;
            }
            this._contentLoaded = true;
        }

        #endregion IComponentConnector implementation
    }
}

namespace SelneRia.POS.View.Dialogs
{
    using System.Windows.Markup;

    using SelneRia.POS.Views.Dialogs.ViewModels;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using System.ComponentModel.Composition;
    using SelneRia.POS.Core.Shared.Contracts.Views;
    using SelneRia.POS.Core.Shared.MetaData;

    [Export(typeof(IItemPriceCheckerControl))]
    [ExtensionMetadata("ItemPriceCheckerControl", "ItemPriceCheckerControl", "SelneRia", "99D0AFCD-BF40-4977-A2D9-3D46BEA230D4")]
    public class ItemPriceCheckerControl : BaseRHControl, IItemPriceCheckerControl, IComponentConnector
    {
        internal SelneRia.POS.Core.Controls.SearchTextBox PART_SearchTextBox;

        private bool _contentLoaded;

        public ItemPriceCheckerControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Create the view model
        /// </summary>
        /// <returns>ItemPriceCheckerControl view model</returns>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new ItemPriceCheckerViewModel();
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
            System.Uri resourceLocator = new System.Uri("/SelneRia.POS.Views.Dialogs;component/views/itempricecheckercontrol.xaml", System.UriKind.Relative);

#pragma warning disable 1634, 1691
            System.Windows.Application.LoadComponent(this, resourceLocator);

#pragma warning restore 1634, 1691
        }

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
            if (connectionId == 1)
            {
                this.PART_SearchTextBox = (SelneRia.POS.Core.Controls.SearchTextBox)target;
                return;
            }
            this._contentLoaded = true;
        }
    }
}

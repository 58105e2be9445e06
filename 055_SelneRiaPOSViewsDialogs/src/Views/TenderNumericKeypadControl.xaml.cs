using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for TenderNumericKeypadControl.xaml
    /// </summary>
    public partial class TenderNumericKeypadControl : BaseRHControl
    {
        /// <summary>
        /// Created once in the constructor and never replaced. The properties below forward
        /// straight to it, so it must exist before any of them is set.
        /// </summary>
        private NumericKeypadViewModel _numericKeypadViewModel;

        public TenderNumericKeypadControl()
        {
            InitializeComponent();

            _numericKeypadViewModel = new NumericKeypadViewModel();
            // Set before DataContext is assigned, so bindings already see the Enter key as visible
            // when they first attach.
            _numericKeypadViewModel.IsEnterKeyVisisble = true;
            DataContext = _numericKeypadViewModel;
        }

        #region Properties
        /// <summary>
        /// used to show full keypad
        /// </summary>
        public bool IsExtendedVisible
        {
            get
            {
                return _numericKeypadViewModel.IsExtendedVisible;
            }
            set
            {
                _numericKeypadViewModel.IsExtendedVisible = value;
            }
        }

        public bool IsEnterKeyVisisble
        {
            get
            {
                return _numericKeypadViewModel.IsEnterKeyVisisble;
            }
            set
            {
                _numericKeypadViewModel.IsEnterKeyVisisble = value;
            }
        }

        public bool IsEntryVisisble
        {
            get
            {
                return _numericKeypadViewModel.IsEntryVisisble;
            }
            set
            {
                _numericKeypadViewModel.IsEntryVisisble = value;
            }
        }

        /// <summary>
        /// control weather calculator key pad captures real time key press.If you set this flag true to then textbox will be focused.In that case key press FocusManager will not work.
        /// </summary>
        public bool IsCaptureInput
        {
            get
            {
                return _numericKeypadViewModel.IsCaptureInput;
            }
            set
            {
                _numericKeypadViewModel.IsCaptureInput = value;
                // Focus moves into the text box only when capture is switched on. Switching it off
                // leaves focus where it is.
                if (_numericKeypadViewModel.IsCaptureInput)
                {
                    Keyboard.Focus(txtInput);
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// When dialog is open, set focus back to the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // While capture is on, every key press pulls keyboard focus back into the text box.
            // The key that triggered this has already been routed, so later presses land in the
            // input.
            if (IsCaptureInput)
            {
                Keyboard.Focus(txtInput);
            }
        }
    }
}

/*
 * Code-behind for a numeric keypad. It creates its own NumericKeypadViewModel as DataContext and
 * forwards the visibility and input-capture settings to it. While capture is on, keyboard focus is
 * moved to the txtInput box when capture is switched on and again on every key press inside the
 * control.
 */
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for NumericKeypadControl.xaml
    /// </summary>
    public partial class NumericKeypadControl : BaseRHControl
    {
        private readonly NumericKeypadViewModel _numericKeypadViewModel;

        public NumericKeypadControl()
        {
            InitializeComponent();
            _numericKeypadViewModel = new NumericKeypadViewModel();
            DataContext = _numericKeypadViewModel;
        }

        public bool IsExtendedVisible
        {
            get { return _numericKeypadViewModel.IsExtendedVisible; }
            set { _numericKeypadViewModel.IsExtendedVisible = value; }
        }

        public bool IsEntryVisisble
        {
            get { return _numericKeypadViewModel.IsEntryVisisble; }
            set { _numericKeypadViewModel.IsEntryVisisble = value; }
        }

        public bool IsCaptureInput
        {
            get { return _numericKeypadViewModel.IsCaptureInput; }
            set
            {
                _numericKeypadViewModel.IsCaptureInput = value;
                // Reads the flag back from the view model rather than from value. Only switching
                // capture on moves focus; switching it off leaves focus where it is.
                if (_numericKeypadViewModel.IsCaptureInput)
                {
                    Keyboard.Focus(txtInput);
                }
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The base handler runs first, and focus moves afterwards.
            base.OnPreviewKeyDown(e);
            if (IsCaptureInput)
            {
                Keyboard.Focus(txtInput);
            }
        }

    }
}

/*
 * Abstract control base that runs SetupControl on each Loaded and TeardownControl on Unloaded.
 * Subclasses attach and detach handlers by overriding OnAddEventHandlers and
 * OnRemoveEventHandlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.POS.Core.Controls
{
    public abstract class RHCustomControlBase : Control
    {
        public RHCustomControlBase()
        {
            this.Loaded += new RoutedEventHandler(RHCustomControlBase_Loaded);
        }

        protected internal virtual void SetupControl()
        {
            // Removing before adding keeps handlers from doubling when the control is loaded
            // again.
            OnRemoveEventHandlers();
            OnAddEventHandlers();
        }
        /// <summary>
        /// Only removes, so handlers are added again on the next SetupControl.
        /// </summary>
        protected internal virtual void TeardownControl()
        {
            OnRemoveEventHandlers();
        }

        protected virtual void OnAddEventHandlers()
        {
        }
        protected virtual void OnRemoveEventHandlers()
        {
        }

        private void RHCustomControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded += new RoutedEventHandler(RHCustomControlBase_Unloaded);
            SetupControl();
        }

        private void RHCustomControlBase_Unloaded(object sender, RoutedEventArgs e)
        {
            TeardownControl();
        }
    }
}

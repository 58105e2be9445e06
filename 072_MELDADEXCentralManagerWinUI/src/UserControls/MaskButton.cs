using System.ComponentModel;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    /// <summary>
    /// Holds only a designer container. The constructor never calls InitializeComponent.
    /// </summary>
    internal class MaskButton
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        public MaskButton()
        {
        }

        /// <summary>
        /// Component designer generated code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}

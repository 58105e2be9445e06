/*
 * Form shell whose controls and behaviour are all set up by a RandomWeightEAN13ViewManager
 * resolved from ServiceFactory, which receives the PopUpDetailContext and a new Container.
 */
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

using MELDADEX.Central.Models;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public class frmRandomWeightEAN13 : Form
    {
        private IContainer components;
        private RandomWeightEAN13ViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<RandomWeightEAN13ViewManager>();

        public frmRandomWeightEAN13(PopUpDetailContext context)
        {
            // The manager's property initializer has already run, and components is assigned
            // inside the call, so Dispose later releases the Container the manager received.
            ViewManager.SetContext(context).Initialize(this, this.components = new Container());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases that Container only on an explicit dispose, then always calls the base
            // implementation.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmRandomWeightEAN13";
        }
        #endregion
    }
}

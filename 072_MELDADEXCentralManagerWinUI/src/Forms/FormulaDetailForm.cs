/*
 * A dialog whose controls and behaviour are set up by a FormulaDetailFormViewManager resolved from
 * ServiceFactory. The form only passes in its context and price-type table, then exposes the
 * manager's chosen formula values as read-only properties, such as action, price type, added value
 * and rounding.
 */
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using System;

using MELDADEX.Central.Models;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public class FormulaDetailForm : Form
    {
        private IContainer components;
        public PriceRoundingModel[] PriceRounding
        {
            get { return this.ViewManager._priceRounding; }
        }
        public Boolean ApplyFormulaToAllRow { get { return ViewManager.ApplyFormulaToAllRow; } }
        public decimal AddedValue { get { return ViewManager.AddedValue; } }
        public PriceAction Action { get { return ViewManager.Action; } }
        public string PriceType { get { return ViewManager.PriceType; } }
        public decimal PriceValue { get { return ViewManager.PriceValue; } }
        public RoundingType RoundingType { get { return ViewManager.RoundingType; } }
        private PriceRoundingModel[] _priceRounding = new PriceRoundingModel[5];
        /// <summary>
        /// The property initializer runs before the constructor body, so the manager exists when
        /// SetContext is called.
        /// </summary>
        private FormulaDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<FormulaDetailFormViewManager>();

        public FormulaDetailForm(DetailContext context, Hashtable htPriceType)
        {
            // components is assigned inside the call, so the Container handed to the manager is
            // the same one Dispose releases later.
            ViewManager.SetContext(context, htPriceType).Initialize(this, this.components = new Container());
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true; base.Dispose runs in
            // every case.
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
            this.Text = "FormulaDetailForm";
        }
        #endregion

    }
}

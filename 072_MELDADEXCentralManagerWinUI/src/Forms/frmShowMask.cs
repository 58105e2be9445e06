/*
 * Shows a fixed-size, screen-centred dialog that lists the percent-sign codes usable in a mask,
 * each next to a localized description. The constructor first runs InitializeComponent, which
 * builds sixteen labels with placeholder text inside one group box. DisplayLabel then replaces the
 * form caption and every label's text from AppResource. The only action is the Close button, which
 * closes the form.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;

using MELDADEX.APP.Resources;

#endregion

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    ///     Summary description for frmShowMask.
    /// </summary>
    public class frmShowMask : Form
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Group box that holds all sixteen code labels; InitializeComponent sets its caption from
        /// a resource string.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox grpSpChar;
        /// <summary>
        /// In the layout, lbl_1 to lbl_6 form the left column, lbl_7 to lbl_11 the middle and
        /// lbl_12 to lbl_16 the right, each row 26 pixels lower; their designer text is a
        /// placeholder that DisplayLabel overwrites.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel     lbl_11;
        private Infragistics.Win.Misc.UltraLabel     lbl_10;
        private Infragistics.Win.Misc.UltraLabel     lbl_9;
        private Infragistics.Win.Misc.UltraLabel     lbl_8;
        private Infragistics.Win.Misc.UltraLabel     lbl_7;
        private Infragistics.Win.Misc.UltraLabel     lbl_6;
        private Infragistics.Win.Misc.UltraLabel     lbl_5;
        private Infragistics.Win.Misc.UltraLabel     lbl_4;
        private Infragistics.Win.Misc.UltraLabel     lbl_3;
        private Infragistics.Win.Misc.UltraLabel     lbl_2;
        private Infragistics.Win.Misc.UltraLabel     lbl_1;
        private Infragistics.Win.Misc.UltraLabel     lbl_16;
        private Infragistics.Win.Misc.UltraLabel     lbl_15;
        private Infragistics.Win.Misc.UltraLabel     lbl_14;
        private Infragistics.Win.Misc.UltraLabel     lbl_13;
        private Infragistics.Win.Misc.UltraLabel     lbl_12;
        private Infragistics.Win.Misc.UltraButton    btnClose;

        #region constructors

        public frmShowMask()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, because the labels are created there and are null
            // before it; running it afterwards also replaces the designer caption "frmShowMask".
            this.DisplayLabel();
        }

        #endregion

        #region methods

        /// <summary>
        /// Each label text is the code, the separator " - " and the localized name, so lbl_1
        /// becomes "%N - " followed by AppResource.MASK_SEQUE_NO.
        /// </summary>
        private void DisplayLabel()
        {
            this.Text       = AppResource.MASK_FORM_CAPTION;       
            this.lbl_1.Text = "%N - " + AppResource.MASK_SEQUE_NO;
            this.lbl_2.Text = "%M - " + AppResource.MASK_MATRIX_DE_CODE;
            this.lbl_3.Text = "%K - " + AppResource.MASK_MATRIX_DE_NUM;
            this.lbl_4.Text = "%P - " + AppResource.MASK_PARENT_ITEM;
            this.lbl_5.Text = "%S - " + AppResource.MASK_STORE_ID;
            this.lbl_6.Text = "%Q - " + AppResource.MASK_CHILD_QTY;
            // Codes written as "%D/d" show an uppercase and a lowercase form on one label.
            this.lbl_7.Text = "%D/d - " + AppResource.MASK_DEPARTMENT;
            this.lbl_8.Text = "%C/c - " + AppResource.MERCH_CATEGORY;
            this.lbl_9.Text = "%V/v - " + AppResource.ORDERCARD_LBL_SUPPLIER;
            this.lbl_10.Text = "%W - " + AppResource.OPT_SHIPPINGCARSERVICE_WEIGHT;
            this.lbl_11.Text = "%B - " + AppResource.COL_CAPTION_BINLOCATION;
            // The bracketed range follows the resource text directly with no space, so this label
            // reads "%? - ", then the text, then "(1-3)".
            this.lbl_12.Text = "%? - " + AppResource.MASK_SUB_DESC + "(1-3)";
            this.lbl_13.Text = "%T/t - " + AppResource.MASK_MATRIX_DIM + "(1-3)";
            this.lbl_14.Text = "%U - " + AppResource.MASK_USER_FIELD + "(1-5)";
            this.lbl_15.Text = "%X - " + AppResource.MASK_MATRIX_DESC + "(1-3)";
            // Unlike the other ranges, this one starts at 0.
            this.lbl_16.Text = "%A - " + AppResource.MASK_MATRIX_ATT + "(0-3)";
        }

        /// <summary>
        /// Attached to btnClose.Click in InitializeComponent.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region dispose

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Nothing in this class assigns components, so the null check keeps this call from
            // being reached while the field is unset.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region methods
        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (frmShowMask));
            this.grpSpChar = new Infragistics.Win.Misc.UltraGroupBox();
            this.lbl_16 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_15 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_14 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_13 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_12 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_11 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_10 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_9 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_8 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_7 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_6 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_5 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_4 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_3 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_2 = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpSpChar)).BeginInit();
            this.grpSpChar.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSpChar
            // 
            this.grpSpChar.Controls.Add(this.lbl_16);
            this.grpSpChar.Controls.Add(this.lbl_15);
            this.grpSpChar.Controls.Add(this.lbl_14);
            this.grpSpChar.Controls.Add(this.lbl_13);
            this.grpSpChar.Controls.Add(this.lbl_12);
            this.grpSpChar.Controls.Add(this.lbl_11);
            this.grpSpChar.Controls.Add(this.lbl_10);
            this.grpSpChar.Controls.Add(this.lbl_9);
            this.grpSpChar.Controls.Add(this.lbl_8);
            this.grpSpChar.Controls.Add(this.lbl_7);
            this.grpSpChar.Controls.Add(this.lbl_6);
            this.grpSpChar.Controls.Add(this.lbl_5);
            this.grpSpChar.Controls.Add(this.lbl_4);
            this.grpSpChar.Controls.Add(this.lbl_3);
            this.grpSpChar.Controls.Add(this.lbl_2);
            this.grpSpChar.Controls.Add(this.lbl_1);
            this.grpSpChar.Location = new System.Drawing.Point(9, 9);
            this.grpSpChar.Name = "grpSpChar";
            this.grpSpChar.Size = new System.Drawing.Size(518, 186);
            this.grpSpChar.TabIndex = 0;
            this.grpSpChar.Text = global::MELDADEX.APP.Resources.AppResource.MSG_SEPECIAL_CHAR_VAL_1;
            // 
            // lbl_16
            // 
            this.lbl_16.Location = new System.Drawing.Point(350, 131);
            this.lbl_16.Name = "lbl_16";
            this.lbl_16.Size = new System.Drawing.Size(150, 23);
            this.lbl_16.TabIndex = 15;
            this.lbl_16.Text = "ultraLabel16";
            // 
            // lbl_15
            // 
            this.lbl_15.Location = new System.Drawing.Point(350, 105);
            this.lbl_15.Name = "lbl_15";
            this.lbl_15.Size = new System.Drawing.Size(150, 23);
            this.lbl_15.TabIndex = 14;
            this.lbl_15.Text = "ultraLabel15";
            // 
            // lbl_14
            // 
            this.lbl_14.Location = new System.Drawing.Point(350, 79);
            this.lbl_14.Name = "lbl_14";
            this.lbl_14.Size = new System.Drawing.Size(150, 23);
            this.lbl_14.TabIndex = 13;
            this.lbl_14.Text = "ultraLabel14";
            // 
            // lbl_13
            // 
            this.lbl_13.Location = new System.Drawing.Point(350, 53);
            this.lbl_13.Name = "lbl_13";
            this.lbl_13.Size = new System.Drawing.Size(150, 23);
            this.lbl_13.TabIndex = 12;
            this.lbl_13.Text = "ultraLabel13";
            // 
            // lbl_12
            // 
            this.lbl_12.Location = new System.Drawing.Point(350, 27);
            this.lbl_12.Name = "lbl_12";
            this.lbl_12.Size = new System.Drawing.Size(150, 23);
            this.lbl_12.TabIndex = 11;
            this.lbl_12.Text = "ultraLabel12";
            // 
            // lbl_11
            // 
            this.lbl_11.Location = new System.Drawing.Point(181, 131);
            this.lbl_11.Name = "lbl_11";
            this.lbl_11.Size = new System.Drawing.Size(150, 23);
            this.lbl_11.TabIndex = 10;
            this.lbl_11.Text = "ultraLabel11";
            // 
            // lbl_10
            // 
            this.lbl_10.Location = new System.Drawing.Point(181, 105);
            this.lbl_10.Name = "lbl_10";
            this.lbl_10.Size = new System.Drawing.Size(150, 23);
            this.lbl_10.TabIndex = 9;
            this.lbl_10.Text = "ultraLabel10";
            // 
            // lbl_9
            // 
            this.lbl_9.Location = new System.Drawing.Point(181, 79);
            this.lbl_9.Name = "lbl_9";
            this.lbl_9.Size = new System.Drawing.Size(150, 23);
            this.lbl_9.TabIndex = 8;
            this.lbl_9.Text = "ultraLabel9";
            // 
            // lbl_8
            // 
            this.lbl_8.Location = new System.Drawing.Point(181, 53);
            this.lbl_8.Name = "lbl_8";
            this.lbl_8.Size = new System.Drawing.Size(150, 23);
            this.lbl_8.TabIndex = 7;
            this.lbl_8.Text = "ultraLabel8";
            // 
            // lbl_7
            // 
            this.lbl_7.Location = new System.Drawing.Point(181, 27);
            this.lbl_7.Name = "lbl_7";
            this.lbl_7.Size = new System.Drawing.Size(150, 23);
            this.lbl_7.TabIndex = 6;
            this.lbl_7.Text = "ultraLabel7";
            // 
            // lbl_6
            // 
            this.lbl_6.Location = new System.Drawing.Point(17, 157);
            this.lbl_6.Name = "lbl_6";
            this.lbl_6.Size = new System.Drawing.Size(150, 23);
            this.lbl_6.TabIndex = 5;
            this.lbl_6.Text = "ultraLabel6";
            // 
            // lbl_5
            // 
            this.lbl_5.Location = new System.Drawing.Point(17, 131);
            this.lbl_5.Name = "lbl_5";
            this.lbl_5.Size = new System.Drawing.Size(150, 23);
            this.lbl_5.TabIndex = 4;
            this.lbl_5.Text = "ultraLabel5";
            // 
            // lbl_4
            // 
            this.lbl_4.Location = new System.Drawing.Point(17, 105);
            this.lbl_4.Name = "lbl_4";
            this.lbl_4.Size = new System.Drawing.Size(150, 23);
            this.lbl_4.TabIndex = 3;
            this.lbl_4.Text = "ultraLabel4";
            // 
            // lbl_3
            // 
            this.lbl_3.Location = new System.Drawing.Point(17, 79);
            this.lbl_3.Name = "lbl_3";
            this.lbl_3.Size = new System.Drawing.Size(150, 23);
            this.lbl_3.TabIndex = 2;
            this.lbl_3.Text = "ultraLabel3";
            // 
            // lbl_2
            // 
            this.lbl_2.Location = new System.Drawing.Point(17, 53);
            this.lbl_2.Name = "lbl_2";
            this.lbl_2.Size = new System.Drawing.Size(150, 23);
            this.lbl_2.TabIndex = 1;
            this.lbl_2.Text = "ultraLabel2";
            // 
            // lbl_1
            // 
            this.lbl_1.Location = new System.Drawing.Point(17, 27);
            this.lbl_1.Name = "lbl_1";
            this.lbl_1.Size = new System.Drawing.Size(150, 23);
            this.lbl_1.TabIndex = 0;
            this.lbl_1.Text = "ultraLabel1";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(430, 196);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(97, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmShowMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 223);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpSpChar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmShowMask";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmShowMask";
            ((System.ComponentModel.ISupportInitialize)(this.grpSpChar)).EndInit();
            this.grpSpChar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

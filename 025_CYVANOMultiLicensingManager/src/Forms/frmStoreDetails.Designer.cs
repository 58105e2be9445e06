namespace CYVANO.MultiLicensingManager.Forms
{
    partial class frmStoreDetails
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblEmailAddr;
        private System.Windows.Forms.Label lblPhoneFax;
        private System.Windows.Forms.Label lblZipCountry;
        private System.Windows.Forms.Label lblCityState;
        private System.Windows.Forms.Label lblStoreAddress;
        private System.Windows.Forms.Label lblStoreName;
        private System.Windows.Forms.TextBox txtStoreAddr2;
        private System.Windows.Forms.TextBox txtStoreAddr1;
        private System.Windows.Forms.TextBox txtStoreName;
        private System.Windows.Forms.TextBox txtCountry;
        private System.Windows.Forms.TextBox txtZip;
        private System.Windows.Forms.TextBox txtState;
        private System.Windows.Forms.TextBox txtCity;
        private System.Windows.Forms.TextBox txtFax;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Panel pnlStoreDetails;
        private System.Windows.Forms.Button cmdFinish;
        private System.Windows.Forms.Label lblStoreDetails;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private Infragistics.Win.Misc.UltraPanel frmStoreDetails_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraTB;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtstoreNm;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtEmail1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtFax1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtPhone1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtAdd1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtAdd;
        private System.Windows.Forms.TextBox txtCity1;
        private System.Windows.Forms.TextBox txtState1;
        private System.Windows.Forms.TextBox txtCountry1;
        private System.Windows.Forms.TextBox txtZip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("DATAOPT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecSave");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecExit");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltAdd");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltDel");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecSave");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecExit");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecDel");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridOpt");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridView");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSave");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport1");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport2");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridPrint");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSort");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridFilt");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PO_PRINT");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ListFind");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FltSys");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbFilter");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("LabelTool1");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MELDADEX MultiLicense Module dhsajdhsahdhsaj");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MELDADEX");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool3");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MELDADEX1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("dana");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStoreDetails));
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtFax = new System.Windows.Forms.TextBox();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.txtStoreAddr2 = new System.Windows.Forms.TextBox();
            this.txtStoreAddr1 = new System.Windows.Forms.TextBox();
            this.txtStoreName = new System.Windows.Forms.TextBox();
            this.txtCountry = new System.Windows.Forms.TextBox();
            this.txtZip = new System.Windows.Forms.TextBox();
            this.txtState = new System.Windows.Forms.TextBox();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.lblEmailAddr = new System.Windows.Forms.Label();
            this.lblPhoneFax = new System.Windows.Forms.Label();
            this.lblZipCountry = new System.Windows.Forms.Label();
            this.lblCityState = new System.Windows.Forms.Label();
            this.lblStoreAddress = new System.Windows.Forms.Label();
            this.lblStoreName = new System.Windows.Forms.Label();
            this.pnlStoreDetails = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblStoreDetails = new System.Windows.Forms.Label();
            this.cmdFinish = new System.Windows.Forms.Button();
            this.frmStoreDetails_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtstoreNm = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtEmail1 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtFax1 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPhone1 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtAdd1 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtAdd = new System.Windows.Forms.TextBox();
            this.txtCity1 = new System.Windows.Forms.TextBox();
            this.txtState1 = new System.Windows.Forms.TextBox();
            this.txtCountry1 = new System.Windows.Forms.TextBox();
            this.txtZip1 = new System.Windows.Forms.TextBox();
            this.ultraTB = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.pnlStoreDetails.SuspendLayout();
            this.frmStoreDetails_Fill_Panel.ClientArea.SuspendLayout();
            this.frmStoreDetails_Fill_Panel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(341, 381);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 30);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(149, 229);
            this.txtEmail.MaxLength = 255;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(279, 20);
            this.txtEmail.TabIndex = 15;
            this.txtEmail.Validating += new System.ComponentModel.CancelEventHandler(this.txtEmail_Validating);
            // 
            // txtFax
            // 
            this.txtFax.Location = new System.Drawing.Point(293, 199);
            this.txtFax.MaxLength = 14;
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(135, 20);
            this.txtFax.TabIndex = 13;
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(149, 201);
            this.txtPhone.MaxLength = 14;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(138, 20);
            this.txtPhone.TabIndex = 12;
            // 
            // txtStoreAddr2
            // 
            this.txtStoreAddr2.Location = new System.Drawing.Point(149, 119);
            this.txtStoreAddr2.MaxLength = 30;
            this.txtStoreAddr2.Name = "txtStoreAddr2";
            this.txtStoreAddr2.Size = new System.Drawing.Size(279, 20);
            this.txtStoreAddr2.TabIndex = 4;
            // 
            // txtStoreAddr1
            // 
            this.txtStoreAddr1.Location = new System.Drawing.Point(149, 92);
            this.txtStoreAddr1.MaxLength = 30;
            this.txtStoreAddr1.Name = "txtStoreAddr1";
            this.txtStoreAddr1.Size = new System.Drawing.Size(279, 20);
            this.txtStoreAddr1.TabIndex = 3;
            // 
            // txtStoreName
            // 
            this.txtStoreName.Location = new System.Drawing.Point(149, 66);
            this.txtStoreName.MaxLength = 30;
            this.txtStoreName.Name = "txtStoreName";
            this.txtStoreName.Size = new System.Drawing.Size(279, 20);
            this.txtStoreName.TabIndex = 1;
            // 
            // txtCountry
            // 
            this.txtCountry.Location = new System.Drawing.Point(293, 174);
            this.txtCountry.MaxLength = 15;
            this.txtCountry.Name = "txtCountry";
            this.txtCountry.Size = new System.Drawing.Size(135, 20);
            this.txtCountry.TabIndex = 10;
            // 
            // txtZip
            // 
            this.txtZip.Location = new System.Drawing.Point(149, 174);
            this.txtZip.MaxLength = 14;
            this.txtZip.Name = "txtZip";
            this.txtZip.Size = new System.Drawing.Size(138, 20);
            this.txtZip.TabIndex = 9;
            // 
            // txtState
            // 
            this.txtState.Location = new System.Drawing.Point(293, 148);
            this.txtState.MaxLength = 20;
            this.txtState.Name = "txtState";
            this.txtState.Size = new System.Drawing.Size(135, 20);
            this.txtState.TabIndex = 7;
            // 
            // txtCity
            // 
            this.txtCity.Location = new System.Drawing.Point(149, 147);
            this.txtCity.MaxLength = 25;
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(138, 20);
            this.txtCity.TabIndex = 6;
            // 
            // lblEmailAddr
            // 
            this.lblEmailAddr.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmailAddr.Location = new System.Drawing.Point(9, 228);
            this.lblEmailAddr.Name = "lblEmailAddr";
            this.lblEmailAddr.Size = new System.Drawing.Size(100, 23);
            this.lblEmailAddr.TabIndex = 14;
            this.lblEmailAddr.Text = "Email Address:";
            // 
            // lblPhoneFax
            // 
            this.lblPhoneFax.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhoneFax.Location = new System.Drawing.Point(9, 200);
            this.lblPhoneFax.Name = "lblPhoneFax";
            this.lblPhoneFax.Size = new System.Drawing.Size(100, 23);
            this.lblPhoneFax.TabIndex = 11;
            this.lblPhoneFax.Text = "Phone, Fax:";
            // 
            // lblZipCountry
            // 
            this.lblZipCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblZipCountry.Location = new System.Drawing.Point(9, 173);
            this.lblZipCountry.Name = "lblZipCountry";
            this.lblZipCountry.Size = new System.Drawing.Size(100, 23);
            this.lblZipCountry.TabIndex = 8;
            this.lblZipCountry.Text = "Zip, Country:";
            // 
            // lblCityState
            // 
            this.lblCityState.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCityState.Location = new System.Drawing.Point(9, 146);
            this.lblCityState.Name = "lblCityState";
            this.lblCityState.Size = new System.Drawing.Size(100, 23);
            this.lblCityState.TabIndex = 5;
            this.lblCityState.Text = "City, State:";
            // 
            // lblStoreAddress
            // 
            this.lblStoreAddress.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStoreAddress.Location = new System.Drawing.Point(9, 91);
            this.lblStoreAddress.Name = "lblStoreAddress";
            this.lblStoreAddress.Size = new System.Drawing.Size(100, 23);
            this.lblStoreAddress.TabIndex = 2;
            this.lblStoreAddress.Text = "Address:";
            // 
            // lblStoreName
            // 
            this.lblStoreName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStoreName.Location = new System.Drawing.Point(9, 65);
            this.lblStoreName.Name = "lblStoreName";
            this.lblStoreName.Size = new System.Drawing.Size(100, 23);
            this.lblStoreName.TabIndex = 0;
            this.lblStoreName.Text = "Name:";
            // 
            // pnlStoreDetails
            // 
            this.pnlStoreDetails.BackColor = System.Drawing.Color.Transparent;
            this.pnlStoreDetails.Controls.Add(this.label7);
            this.pnlStoreDetails.Controls.Add(this.label6);
            this.pnlStoreDetails.Controls.Add(this.label5);
            this.pnlStoreDetails.Controls.Add(this.lblStoreDetails);
            this.pnlStoreDetails.Controls.Add(this.txtStoreName);
            this.pnlStoreDetails.Controls.Add(this.lblStoreName);
            this.pnlStoreDetails.Controls.Add(this.lblStoreAddress);
            this.pnlStoreDetails.Controls.Add(this.txtEmail);
            this.pnlStoreDetails.Controls.Add(this.lblCityState);
            this.pnlStoreDetails.Controls.Add(this.txtFax);
            this.pnlStoreDetails.Controls.Add(this.lblZipCountry);
            this.pnlStoreDetails.Controls.Add(this.txtPhone);
            this.pnlStoreDetails.Controls.Add(this.lblPhoneFax);
            this.pnlStoreDetails.Controls.Add(this.txtStoreAddr2);
            this.pnlStoreDetails.Controls.Add(this.lblEmailAddr);
            this.pnlStoreDetails.Controls.Add(this.txtStoreAddr1);
            this.pnlStoreDetails.Controls.Add(this.txtCity);
            this.pnlStoreDetails.Controls.Add(this.txtState);
            this.pnlStoreDetails.Controls.Add(this.txtCountry);
            this.pnlStoreDetails.Controls.Add(this.txtZip);
            this.pnlStoreDetails.Location = new System.Drawing.Point(9, 13);
            this.pnlStoreDetails.Name = "pnlStoreDetails";
            this.pnlStoreDetails.Size = new System.Drawing.Size(439, 314);
            this.pnlStoreDetails.TabIndex = 20;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(133, 146);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 18);
            this.label7.TabIndex = 19;
            this.label7.Text = "*";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(133, 94);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 18);
            this.label6.TabIndex = 18;
            this.label6.Text = "*";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(133, 70);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 18);
            this.label5.TabIndex = 17;
            this.label5.Text = "*";
            // 
            // lblStoreDetails
            // 
            this.lblStoreDetails.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStoreDetails.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lblStoreDetails.Location = new System.Drawing.Point(9, 11);
            this.lblStoreDetails.Name = "lblStoreDetails";
            this.lblStoreDetails.Size = new System.Drawing.Size(419, 43);
            this.lblStoreDetails.TabIndex = 16;
            this.lblStoreDetails.Text = "Please enter/check the store details.  This can not be corrected after the store is licensed.";
            // 
            // cmdFinish
            // 
            this.cmdFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdFinish.Location = new System.Drawing.Point(105, 391);
            this.cmdFinish.Name = "cmdFinish";
            this.cmdFinish.Size = new System.Drawing.Size(81, 30);
            this.cmdFinish.TabIndex = 23;
            this.cmdFinish.Text = "Ok";
            this.cmdFinish.Visible = false;
            // 
            // frmStoreDetails_Fill_Panel
            // 
            appearance1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.frmStoreDetails_Fill_Panel.Appearance = appearance1;
            // 
            // frmStoreDetails_Fill_Panel.ClientArea
            // 
            this.frmStoreDetails_Fill_Panel.ClientArea.Controls.Add(this.panel1);
            this.frmStoreDetails_Fill_Panel.ClientArea.Controls.Add(this.cmdFinish);
            this.frmStoreDetails_Fill_Panel.ClientArea.Controls.Add(this.pnlStoreDetails);
            this.frmStoreDetails_Fill_Panel.ClientArea.Controls.Add(this.btnCancel);
            this.frmStoreDetails_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frmStoreDetails_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frmStoreDetails_Fill_Panel.Location = new System.Drawing.Point(8, 151);
            this.frmStoreDetails_Fill_Panel.Name = "frmStoreDetails_Fill_Panel";
            this.frmStoreDetails_Fill_Panel.Size = new System.Drawing.Size(906, 339);
            this.frmStoreDetails_Fill_Panel.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.txtstoreNm);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.txtEmail1);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.txtFax1);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.txtPhone1);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.txtAdd1);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.txtAdd);
            this.panel1.Controls.Add(this.txtCity1);
            this.panel1.Controls.Add(this.txtState1);
            this.panel1.Controls.Add(this.txtCountry1);
            this.panel1.Controls.Add(this.txtZip1);
            this.panel1.Location = new System.Drawing.Point(456, 11);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(439, 314);
            this.panel1.TabIndex = 21;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.label4.Location = new System.Drawing.Point(9, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(419, 43);
            this.label4.TabIndex = 16;
            this.label4.Text = "Store Details";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtstoreNm
            // 
            this.txtstoreNm.Enabled = false;
            this.txtstoreNm.Location = new System.Drawing.Point(149, 66);
            this.txtstoreNm.MaxLength = 30;
            this.txtstoreNm.Name = "txtstoreNm";
            this.txtstoreNm.Size = new System.Drawing.Size(279, 20);
            this.txtstoreNm.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(9, 65);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 23);
            this.label8.TabIndex = 0;
            this.label8.Text = "Name:";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(9, 91);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 23);
            this.label9.TabIndex = 2;
            this.label9.Text = "Address:";
            // 
            // txtEmail1
            // 
            this.txtEmail1.Enabled = false;
            this.txtEmail1.Location = new System.Drawing.Point(149, 229);
            this.txtEmail1.MaxLength = 255;
            this.txtEmail1.Name = "txtEmail1";
            this.txtEmail1.Size = new System.Drawing.Size(279, 20);
            this.txtEmail1.TabIndex = 15;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(9, 146);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 23);
            this.label10.TabIndex = 5;
            this.label10.Text = "City, State:";
            // 
            // txtFax1
            // 
            this.txtFax1.Enabled = false;
            this.txtFax1.Location = new System.Drawing.Point(293, 201);
            this.txtFax1.MaxLength = 14;
            this.txtFax1.Name = "txtFax1";
            this.txtFax1.Size = new System.Drawing.Size(135, 20);
            this.txtFax1.TabIndex = 13;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(9, 173);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 23);
            this.label11.TabIndex = 8;
            this.label11.Text = "Zip, Country:";
            // 
            // txtPhone1
            // 
            this.txtPhone1.Enabled = false;
            this.txtPhone1.Location = new System.Drawing.Point(149, 201);
            this.txtPhone1.MaxLength = 14;
            this.txtPhone1.Name = "txtPhone1";
            this.txtPhone1.Size = new System.Drawing.Size(138, 20);
            this.txtPhone1.TabIndex = 12;
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(9, 200);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 23);
            this.label12.TabIndex = 11;
            this.label12.Text = "Phone, Fax:";
            // 
            // txtAdd1
            // 
            this.txtAdd1.Enabled = false;
            this.txtAdd1.Location = new System.Drawing.Point(149, 119);
            this.txtAdd1.MaxLength = 30;
            this.txtAdd1.Name = "txtAdd1";
            this.txtAdd1.Size = new System.Drawing.Size(279, 20);
            this.txtAdd1.TabIndex = 4;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(9, 228);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 23);
            this.label13.TabIndex = 14;
            this.label13.Text = "Email Address:";
            // 
            // txtAdd
            // 
            this.txtAdd.Enabled = false;
            this.txtAdd.Location = new System.Drawing.Point(149, 92);
            this.txtAdd.MaxLength = 30;
            this.txtAdd.Name = "txtAdd";
            this.txtAdd.Size = new System.Drawing.Size(279, 20);
            this.txtAdd.TabIndex = 3;
            // 
            // txtCity1
            // 
            this.txtCity1.Enabled = false;
            this.txtCity1.Location = new System.Drawing.Point(149, 147);
            this.txtCity1.MaxLength = 25;
            this.txtCity1.Name = "txtCity1";
            this.txtCity1.Size = new System.Drawing.Size(138, 20);
            this.txtCity1.TabIndex = 6;
            // 
            // txtState1
            // 
            this.txtState1.Enabled = false;
            this.txtState1.Location = new System.Drawing.Point(293, 147);
            this.txtState1.MaxLength = 25;
            this.txtState1.Name = "txtState1";
            this.txtState1.Size = new System.Drawing.Size(135, 20);
            this.txtState1.TabIndex = 7;
            // 
            // txtCountry1
            // 
            this.txtCountry1.Enabled = false;
            this.txtCountry1.Location = new System.Drawing.Point(293, 174);
            this.txtCountry1.MaxLength = 15;
            this.txtCountry1.Name = "txtCountry1";
            this.txtCountry1.Size = new System.Drawing.Size(135, 20);
            this.txtCountry1.TabIndex = 10;
            // 
            // txtZip1
            // 
            this.txtZip1.Enabled = false;
            this.txtZip1.Location = new System.Drawing.Point(149, 174);
            this.txtZip1.MaxLength = 14;
            this.txtZip1.Name = "txtZip1";
            this.txtZip1.Size = new System.Drawing.Size(138, 20);
            this.txtZip1.TabIndex = 9;
            // 
            // ultraTB
            // 
            this.ultraTB.DesignerFlags = 1;
            this.ultraTB.DockWithinContainer = this;
            this.ultraTB.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraTB.Office2007UICompatibility = false;
            appearance2.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance2;
            appearance3.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance3;
            ribbonTab1.Caption = "Home";
            ribbonGroup1.Caption = "";
            buttonTool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1});
            appearance4.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            ribbonTab1.GroupSettings.CaptionAppearance = appearance4;
            this.ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraTB.Ribbon.Visible = true;
            this.ultraTB.ShowFullMenusDelay = 500;
            this.ultraTB.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
            buttonTool3.SharedPropsInternal.Caption = "Close";
            buttonTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool4.SharedPropsInternal.Caption = "Options";
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance5.Image = resources.GetObject("appearance5.Image");
            buttonTool5.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            buttonTool5.SharedPropsInternal.Caption = "Add";
            buttonTool5.SharedPropsInternal.Category = "Filter";
            appearance6.Image = resources.GetObject("appearance6.Image");
            buttonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance6;
            buttonTool6.SharedPropsInternal.Caption = "Remove";
            appearance7.Image = resources.GetObject("appearance7.Image");
            buttonTool7.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
            buttonTool7.SharedPropsInternal.Caption = "Refresh";
            appearance8.Image = global::CYVANO.MultiLicensingManager.Properties.Resources.Save___Close_8_48;
            buttonTool8.SharedPropsInternal.AppearancesLarge.Appearance = appearance8;
            buttonTool8.SharedPropsInternal.Caption = "Save And Close";
            appearance9.Image = global::CYVANO.MultiLicensingManager.Properties.Resources.exit_10_48;
            buttonTool9.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
            buttonTool9.SharedPropsInternal.Caption = "Close";
            appearance10.Image = resources.GetObject("appearance10.Image");
            buttonTool10.SharedPropsInternal.AppearancesLarge.Appearance = appearance10;
            buttonTool10.SharedPropsInternal.Caption = "Delete";
            buttonTool10.SharedPropsInternal.Enabled = false;
            appearance11.Image = resources.GetObject("appearance11.Image");
            buttonTool11.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
            buttonTool11.SharedPropsInternal.Caption = "Copy";
            buttonTool11.SharedPropsInternal.Enabled = false;
            appearance12.Image = resources.GetObject("appearance12.Image");
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            buttonTool12.SharedPropsInternal.Caption = "Settings";
            appearance13.Image = resources.GetObject("appearance13.Image");
            buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            buttonTool13.SharedPropsInternal.Caption = "Layout";
            appearance14.Image = resources.GetObject("appearance14.Image");
            buttonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool14.SharedPropsInternal.Caption = "Memorize";
            appearance15.Image = resources.GetObject("appearance15.Image");
            buttonTool15.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
            buttonTool15.SharedPropsInternal.Caption = "Export to Excel";
            appearance16.Image = resources.GetObject("appearance16.Image");
            buttonTool16.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            buttonTool16.SharedPropsInternal.Caption = "Export to PDF";
            appearance17.Image = resources.GetObject("appearance17.Image");
            buttonTool17.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            buttonTool17.SharedPropsInternal.Caption = "Print";
            appearance18.Image = resources.GetObject("appearance18.Image");
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool18.SharedPropsInternal.Caption = "Reset View";
            appearance19.Image = resources.GetObject("appearance19.Image");
            buttonTool19.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool19.SharedPropsInternal.Caption = "Refresh Filters";
            buttonTool20.SharedPropsInternal.Caption = "File";
            buttonTool20.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool20.SharedPropsInternal.Visible = false;
            appearance20.Image = resources.GetObject("appearance20.Image");
            buttonTool21.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            buttonTool21.SharedPropsInternal.Caption = "Print";
            buttonTool22.SharedPropsInternal.Caption = "Find";
            popupMenuTool1.SharedPropsInternal.Caption = "FltSys";
            popupMenuTool1.SharedPropsInternal.Visible = false;
            comboBoxTool1.SharedPropsInternal.Caption = "Status";
            comboBoxTool1.SharedPropsInternal.Visible = false;
            comboBoxTool1.ValueList = valueList1;
            appearance21.Image = global::CYVANO.MultiLicensingManager.Properties.Resources.MELDADEX_MLM_1;
            labelTool1.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = global::CYVANO.MultiLicensingManager.Properties.Resources.MELDADEX_MLM_1;
            labelTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            labelTool1.SharedPropsInternal.Caption = "MELDADEX Multilicense Module dsajdhjsahdjhjh";
            appearance23.Image = global::CYVANO.MultiLicensingManager.Properties.Resources.MELDADEX_MLM_1;
            buttonTool23.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = global::CYVANO.MultiLicensingManager.Properties.Resources.MELDADEX_MLM_1;
            buttonTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            buttonTool23.SharedPropsInternal.Caption = "MELDADEX MultiLicense Module dhsajdhsahdhsaj";
            buttonTool23.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance25.Image = global::CYVANO.MultiLicensingManager.Properties.Resources.Save___Close_8_48;
            buttonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
            buttonTool24.SharedPropsInternal.Caption = "ButtonTool1";
            buttonTool25.SharedPropsInternal.Caption = "ButtonTool2";
            appearance26.Image = global::CYVANO.MultiLicensingManager.Properties.Resources.MELDADEX_MLM_1;
            buttonTool26.SharedPropsInternal.AppearancesLarge.Appearance = appearance26;
            appearance27.Image = global::CYVANO.MultiLicensingManager.Properties.Resources.MELDADEX_MLM_1;
            buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            buttonTool26.SharedPropsInternal.Caption = "MELDADEX LICAENSe sdjashdjhasjdh";
            buttonTool26.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool27.SharedPropsInternal.Caption = "ButtonTool3";
            buttonTool28.SharedPropsInternal.Caption = "MELDADEX";
            buttonTool29.SharedPropsInternal.Caption = "dana";
            this.ultraTB.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            popupMenuTool1,
            comboBoxTool1,
            labelTool1,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29});
            this.ultraTB.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraTB_ToolClick);
            // 
            // _frmBase_Toolbars_Dock_Area_Top
            // 
            this._frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            this._frmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(922, 151);
            this._frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Bottom
            // 
            this._frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 490);
            this._frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            this._frmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(922, 8);
            this._frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Left
            // 
            this._frmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
            this._frmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 339);
            this._frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Right
            // 
            this._frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(914, 151);
            this._frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            this._frmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 339);
            this._frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraTB;
            // 
            // frmStoreDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(922, 498);
            this.Controls.Add(this.frmStoreDetails_Fill_Panel);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStoreDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Store Details";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmStoreDetails_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCustomerRegDetails_KeyDown);
            this.pnlStoreDetails.ResumeLayout(false);
            this.pnlStoreDetails.PerformLayout();
            this.frmStoreDetails_Fill_Panel.ClientArea.ResumeLayout(false);
            this.frmStoreDetails_Fill_Panel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

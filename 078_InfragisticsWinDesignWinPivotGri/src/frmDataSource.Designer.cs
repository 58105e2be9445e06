namespace Infragistics.Win.Design.WinPivotGrid
{
    partial class frmDataSource
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpProvider = new System.Windows.Forms.GroupBox();
            this.optADOMD = new System.Windows.Forms.RadioButton();
            this.optXMLA = new System.Windows.Forms.RadioButton();
            this.grpServer = new System.Windows.Forms.GroupBox();
            this.cmdReset = new System.Windows.Forms.Button();
            this.cmdConnect = new System.Windows.Forms.Button();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtURL = new System.Windows.Forms.TextBox();
            this.lblURL = new System.Windows.Forms.Label();
            this.grpProperties = new System.Windows.Forms.GroupBox();
            this.tbProperties = new System.Windows.Forms.TabControl();
            this.tpCatalog = new System.Windows.Forms.TabPage();
            this.lblCube = new System.Windows.Forms.Label();
            this.lblCatalog = new System.Windows.Forms.Label();
            this.cboCube = new System.Windows.Forms.ComboBox();
            this.cboCatalog = new System.Windows.Forms.ComboBox();
            this.tpColumns = new System.Windows.Forms.TabPage();
            this.lstColumns = new System.Windows.Forms.CheckedListBox();
            this.tpFilters = new System.Windows.Forms.TabPage();
            this.lstFilters = new System.Windows.Forms.CheckedListBox();
            this.tpMeasures = new System.Windows.Forms.TabPage();
            this.lstMeasures = new System.Windows.Forms.CheckedListBox();
            this.tpRows = new System.Windows.Forms.TabPage();
            this.lstRows = new System.Windows.Forms.CheckedListBox();
            this.pnlProperties = new System.Windows.Forms.Panel();
            this.txtRows = new System.Windows.Forms.TextBox();
            this.lblRows = new System.Windows.Forms.Label();
            this.txtMeasures = new System.Windows.Forms.TextBox();
            this.lblMeasures = new System.Windows.Forms.Label();
            this.txtFilters = new System.Windows.Forms.TextBox();
            this.lblFilters = new System.Windows.Forms.Label();
            this.txtColumns = new System.Windows.Forms.TextBox();
            this.lblColumns = new System.Windows.Forms.Label();
            this.txtCube = new System.Windows.Forms.TextBox();
            this.lblCube2 = new System.Windows.Forms.Label();
            this.txtCatalog = new System.Windows.Forms.TextBox();
            this.lblCatalog2 = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpProvider.SuspendLayout();
            this.grpServer.SuspendLayout();
            this.grpProperties.SuspendLayout();
            this.tbProperties.SuspendLayout();
            this.tpCatalog.SuspendLayout();
            this.tpColumns.SuspendLayout();
            this.tpFilters.SuspendLayout();
            this.tpMeasures.SuspendLayout();
            this.tpRows.SuspendLayout();
            this.pnlProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpProvider
            // 
            this.grpProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpProvider.Controls.Add(this.optADOMD);
            this.grpProvider.Controls.Add(this.optXMLA);
            this.grpProvider.Location = new System.Drawing.Point(8, 8);
            this.grpProvider.Name = "grpProvider";
            this.grpProvider.Size = new System.Drawing.Size(368, 56);
            this.grpProvider.TabIndex = 0;
            this.grpProvider.TabStop = false;
            this.grpProvider.Text = "Data Source Provider";
            // 
            // optADOMD
            // 
            this.optADOMD.AutoSize = true;
            this.optADOMD.Location = new System.Drawing.Point(168, 24);
            this.optADOMD.Name = "optADOMD";
            this.optADOMD.Size = new System.Drawing.Size(65, 17);
            this.optADOMD.TabIndex = 1;
            this.optADOMD.TabStop = true;
            this.optADOMD.Text = "ADOMD";
            this.optADOMD.UseVisualStyleBackColor = true;
            // 
            // optXMLA
            // 
            this.optXMLA.AutoSize = true;
            this.optXMLA.Location = new System.Drawing.Point(8, 24);
            this.optXMLA.Name = "optXMLA";
            this.optXMLA.Size = new System.Drawing.Size(54, 17);
            this.optXMLA.TabIndex = 0;
            this.optXMLA.TabStop = true;
            this.optXMLA.Text = "XMLA";
            this.optXMLA.UseVisualStyleBackColor = true;
            // 
            // grpServer
            // 
            this.grpServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpServer.Controls.Add(this.cmdReset);
            this.grpServer.Controls.Add(this.cmdConnect);
            this.grpServer.Controls.Add(this.txtPassword);
            this.grpServer.Controls.Add(this.lblPassword);
            this.grpServer.Controls.Add(this.txtUsername);
            this.grpServer.Controls.Add(this.lblUsername);
            this.grpServer.Controls.Add(this.txtURL);
            this.grpServer.Controls.Add(this.lblURL);
            this.grpServer.Location = new System.Drawing.Point(8, 72);
            this.grpServer.Name = "grpServer";
            this.grpServer.Size = new System.Drawing.Size(368, 136);
            this.grpServer.TabIndex = 1;
            this.grpServer.TabStop = false;
            this.grpServer.Text = "Server";
            // 
            // cmdReset
            // 
            this.cmdReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdReset.Location = new System.Drawing.Point(280, 104);
            this.cmdReset.Name = "cmdReset";
            this.cmdReset.Size = new System.Drawing.Size(75, 23);
            this.cmdReset.TabIndex = 7;
            this.cmdReset.Text = "Reset";
            this.cmdReset.UseVisualStyleBackColor = true;
            // 
            // cmdConnect
            // 
            this.cmdConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdConnect.Location = new System.Drawing.Point(200, 104);
            this.cmdConnect.Name = "cmdConnect";
            this.cmdConnect.Size = new System.Drawing.Size(75, 23);
            this.cmdConnect.TabIndex = 6;
            this.cmdConnect.Text = "Connect";
            this.cmdConnect.UseVisualStyleBackColor = true;
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword.Location = new System.Drawing.Point(72, 72);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(288, 20);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(8, 72);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(64, 20);
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "Password";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUsername
            // 
            this.txtUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUsername.Location = new System.Drawing.Point(72, 48);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(288, 20);
            this.txtUsername.TabIndex = 3;
            // 
            // lblUsername
            // 
            this.lblUsername.Location = new System.Drawing.Point(8, 48);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(64, 20);
            this.lblUsername.TabIndex = 2;
            this.lblUsername.Text = "Username";
            this.lblUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtURL
            // 
            this.txtURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtURL.Location = new System.Drawing.Point(72, 24);
            this.txtURL.Name = "txtURL";
            this.txtURL.Size = new System.Drawing.Size(288, 20);
            this.txtURL.TabIndex = 1;
            // 
            // lblURL
            // 
            this.lblURL.Location = new System.Drawing.Point(8, 24);
            this.lblURL.Name = "lblURL";
            this.lblURL.Size = new System.Drawing.Size(64, 20);
            this.lblURL.TabIndex = 0;
            this.lblURL.Text = "URL";
            this.lblURL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpProperties
            // 
            this.grpProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpProperties.Controls.Add(this.tbProperties);
            this.grpProperties.Controls.Add(this.pnlProperties);
            this.grpProperties.Location = new System.Drawing.Point(8, 216);
            this.grpProperties.Name = "grpProperties";
            this.grpProperties.Size = new System.Drawing.Size(368, 188);
            this.grpProperties.TabIndex = 3;
            this.grpProperties.TabStop = false;
            this.grpProperties.Text = "Properties";
            // 
            // tbProperties
            // 
            this.tbProperties.Controls.Add(this.tpCatalog);
            this.tbProperties.Controls.Add(this.tpColumns);
            this.tbProperties.Controls.Add(this.tpFilters);
            this.tbProperties.Controls.Add(this.tpMeasures);
            this.tbProperties.Controls.Add(this.tpRows);
            this.tbProperties.Location = new System.Drawing.Point(16, 24);
            this.tbProperties.Name = "tbProperties";
            this.tbProperties.SelectedIndex = 0;
            this.tbProperties.Size = new System.Drawing.Size(168, 96);
            this.tbProperties.TabIndex = 4;
            // 
            // tpCatalog
            // 
            this.tpCatalog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tpCatalog.Controls.Add(this.lblCube);
            this.tpCatalog.Controls.Add(this.lblCatalog);
            this.tpCatalog.Controls.Add(this.cboCube);
            this.tpCatalog.Controls.Add(this.cboCatalog);
            this.tpCatalog.Location = new System.Drawing.Point(4, 22);
            this.tpCatalog.Name = "tpCatalog";
            this.tpCatalog.Size = new System.Drawing.Size(160, 70);
            this.tpCatalog.TabIndex = 4;
            this.tpCatalog.Text = "Catalog/Cube";
            this.tpCatalog.UseVisualStyleBackColor = true;
            // 
            // lblCube
            // 
            this.lblCube.Location = new System.Drawing.Point(8, 48);
            this.lblCube.Name = "lblCube";
            this.lblCube.Size = new System.Drawing.Size(64, 20);
            this.lblCube.TabIndex = 3;
            this.lblCube.Text = "Cube";
            this.lblCube.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCatalog
            // 
            this.lblCatalog.Location = new System.Drawing.Point(8, 16);
            this.lblCatalog.Name = "lblCatalog";
            this.lblCatalog.Size = new System.Drawing.Size(64, 20);
            this.lblCatalog.TabIndex = 3;
            this.lblCatalog.Text = "Catalog";
            this.lblCatalog.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboCube
            // 
            this.cboCube.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboCube.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCube.FormattingEnabled = true;
            this.cboCube.Location = new System.Drawing.Point(80, 48);
            this.cboCube.Name = "cboCube";
            this.cboCube.Size = new System.Drawing.Size(72, 21);
            this.cboCube.TabIndex = 1;
            // 
            // cboCatalog
            // 
            this.cboCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboCatalog.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCatalog.FormattingEnabled = true;
            this.cboCatalog.Location = new System.Drawing.Point(80, 16);
            this.cboCatalog.Name = "cboCatalog";
            this.cboCatalog.Size = new System.Drawing.Size(72, 21);
            this.cboCatalog.TabIndex = 0;
            // 
            // tpColumns
            // 
            this.tpColumns.Controls.Add(this.lstColumns);
            this.tpColumns.Location = new System.Drawing.Point(4, 22);
            this.tpColumns.Name = "tpColumns";
            this.tpColumns.Padding = new System.Windows.Forms.Padding(3);
            this.tpColumns.Size = new System.Drawing.Size(160, 70);
            this.tpColumns.TabIndex = 0;
            this.tpColumns.Text = "Columns";
            this.tpColumns.UseVisualStyleBackColor = true;
            // 
            // lstColumns
            // 
            this.lstColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstColumns.FormattingEnabled = true;
            this.lstColumns.Location = new System.Drawing.Point(3, 3);
            this.lstColumns.Name = "lstColumns";
            this.lstColumns.Size = new System.Drawing.Size(154, 64);
            this.lstColumns.TabIndex = 0;
            // 
            // tpFilters
            // 
            this.tpFilters.Controls.Add(this.lstFilters);
            this.tpFilters.Location = new System.Drawing.Point(4, 22);
            this.tpFilters.Name = "tpFilters";
            this.tpFilters.Padding = new System.Windows.Forms.Padding(3);
            this.tpFilters.Size = new System.Drawing.Size(160, 70);
            this.tpFilters.TabIndex = 1;
            this.tpFilters.Text = "Filters";
            this.tpFilters.UseVisualStyleBackColor = true;
            // 
            // lstFilters
            // 
            this.lstFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstFilters.FormattingEnabled = true;
            this.lstFilters.Location = new System.Drawing.Point(3, 3);
            this.lstFilters.Name = "lstFilters";
            this.lstFilters.Size = new System.Drawing.Size(154, 64);
            this.lstFilters.TabIndex = 0;
            // 
            // tpMeasures
            // 
            this.tpMeasures.Controls.Add(this.lstMeasures);
            this.tpMeasures.Location = new System.Drawing.Point(4, 22);
            this.tpMeasures.Name = "tpMeasures";
            this.tpMeasures.Size = new System.Drawing.Size(160, 70);
            this.tpMeasures.TabIndex = 2;
            this.tpMeasures.Text = "Measures";
            this.tpMeasures.UseVisualStyleBackColor = true;
            // 
            // lstMeasures
            // 
            this.lstMeasures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstMeasures.FormattingEnabled = true;
            this.lstMeasures.Location = new System.Drawing.Point(0, 0);
            this.lstMeasures.Name = "lstMeasures";
            this.lstMeasures.Size = new System.Drawing.Size(160, 70);
            this.lstMeasures.TabIndex = 0;
            // 
            // tpRows
            // 
            this.tpRows.Controls.Add(this.lstRows);
            this.tpRows.Location = new System.Drawing.Point(4, 22);
            this.tpRows.Name = "tpRows";
            this.tpRows.Size = new System.Drawing.Size(160, 70);
            this.tpRows.TabIndex = 3;
            this.tpRows.Text = "Rows";
            this.tpRows.UseVisualStyleBackColor = true;
            // 
            // lstRows
            // 
            this.lstRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstRows.FormattingEnabled = true;
            this.lstRows.Location = new System.Drawing.Point(0, 0);
            this.lstRows.Name = "lstRows";
            this.lstRows.Size = new System.Drawing.Size(160, 70);
            this.lstRows.TabIndex = 0;
            // 
            // pnlProperties
            // 
            this.pnlProperties.Controls.Add(this.txtRows);
            this.pnlProperties.Controls.Add(this.lblRows);
            this.pnlProperties.Controls.Add(this.txtMeasures);
            this.pnlProperties.Controls.Add(this.lblMeasures);
            this.pnlProperties.Controls.Add(this.txtFilters);
            this.pnlProperties.Controls.Add(this.lblFilters);
            this.pnlProperties.Controls.Add(this.txtColumns);
            this.pnlProperties.Controls.Add(this.lblColumns);
            this.pnlProperties.Controls.Add(this.txtCube);
            this.pnlProperties.Controls.Add(this.lblCube2);
            this.pnlProperties.Controls.Add(this.txtCatalog);
            this.pnlProperties.Controls.Add(this.lblCatalog2);
            this.pnlProperties.Location = new System.Drawing.Point(200, 24);
            this.pnlProperties.Name = "pnlProperties";
            this.pnlProperties.Size = new System.Drawing.Size(152, 160);
            this.pnlProperties.TabIndex = 1;
            // 
            // txtRows
            // 
            this.txtRows.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRows.Location = new System.Drawing.Point(88, 128);
            this.txtRows.Name = "txtRows";
            this.txtRows.Size = new System.Drawing.Size(56, 20);
            this.txtRows.TabIndex = 11;
            // 
            // lblRows
            // 
            this.lblRows.Location = new System.Drawing.Point(8, 128);
            this.lblRows.Name = "lblRows";
            this.lblRows.Size = new System.Drawing.Size(72, 20);
            this.lblRows.TabIndex = 10;
            this.lblRows.Text = "Rows";
            this.lblRows.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMeasures
            // 
            this.txtMeasures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMeasures.Location = new System.Drawing.Point(88, 104);
            this.txtMeasures.Name = "txtMeasures";
            this.txtMeasures.Size = new System.Drawing.Size(56, 20);
            this.txtMeasures.TabIndex = 9;
            // 
            // lblMeasures
            // 
            this.lblMeasures.Location = new System.Drawing.Point(8, 104);
            this.lblMeasures.Name = "lblMeasures";
            this.lblMeasures.Size = new System.Drawing.Size(72, 20);
            this.lblMeasures.TabIndex = 8;
            this.lblMeasures.Text = "Measures";
            this.lblMeasures.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFilters
            // 
            this.txtFilters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilters.Location = new System.Drawing.Point(88, 80);
            this.txtFilters.Name = "txtFilters";
            this.txtFilters.Size = new System.Drawing.Size(56, 20);
            this.txtFilters.TabIndex = 7;
            // 
            // lblFilters
            // 
            this.lblFilters.Location = new System.Drawing.Point(8, 80);
            this.lblFilters.Name = "lblFilters";
            this.lblFilters.Size = new System.Drawing.Size(72, 20);
            this.lblFilters.TabIndex = 6;
            this.lblFilters.Text = "Filters";
            this.lblFilters.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtColumns
            // 
            this.txtColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtColumns.Location = new System.Drawing.Point(88, 56);
            this.txtColumns.Name = "txtColumns";
            this.txtColumns.Size = new System.Drawing.Size(56, 20);
            this.txtColumns.TabIndex = 5;
            // 
            // lblColumns
            // 
            this.lblColumns.Location = new System.Drawing.Point(8, 56);
            this.lblColumns.Name = "lblColumns";
            this.lblColumns.Size = new System.Drawing.Size(72, 20);
            this.lblColumns.TabIndex = 4;
            this.lblColumns.Text = "Columns";
            this.lblColumns.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCube
            // 
            this.txtCube.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCube.Location = new System.Drawing.Point(88, 32);
            this.txtCube.Name = "txtCube";
            this.txtCube.Size = new System.Drawing.Size(56, 20);
            this.txtCube.TabIndex = 3;
            // 
            // lblCube2
            // 
            this.lblCube2.Location = new System.Drawing.Point(8, 32);
            this.lblCube2.Name = "lblCube2";
            this.lblCube2.Size = new System.Drawing.Size(72, 20);
            this.lblCube2.TabIndex = 2;
            this.lblCube2.Text = "Cube";
            this.lblCube2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCatalog
            // 
            this.txtCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCatalog.Location = new System.Drawing.Point(88, 8);
            this.txtCatalog.Name = "txtCatalog";
            this.txtCatalog.Size = new System.Drawing.Size(56, 20);
            this.txtCatalog.TabIndex = 1;
            // 
            // lblCatalog2
            // 
            this.lblCatalog2.Location = new System.Drawing.Point(8, 8);
            this.lblCatalog2.Name = "lblCatalog2";
            this.lblCatalog2.Size = new System.Drawing.Size(72, 20);
            this.lblCatalog2.TabIndex = 0;
            this.lblCatalog2.Text = "Catalog";
            this.lblCatalog2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOk.Location = new System.Drawing.Point(224, 410);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.TabIndex = 4;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(304, 410);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmDataSource
            // 
            this.AcceptButton = this.cmdOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(384, 441);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.grpProperties);
            this.Controls.Add(this.grpServer);
            this.Controls.Add(this.grpProvider);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(400, 475);
            this.Name = "frmDataSource";
            this.Text = "DataSource";
            this.grpProvider.ResumeLayout(false);
            this.grpProvider.PerformLayout();
            this.grpServer.ResumeLayout(false);
            this.grpServer.PerformLayout();
            this.grpProperties.ResumeLayout(false);
            this.tbProperties.ResumeLayout(false);
            this.tpCatalog.ResumeLayout(false);
            this.tpColumns.ResumeLayout(false);
            this.tpFilters.ResumeLayout(false);
            this.tpMeasures.ResumeLayout(false);
            this.tpRows.ResumeLayout(false);
            this.pnlProperties.ResumeLayout(false);
            this.pnlProperties.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpProvider;
        private System.Windows.Forms.RadioButton optADOMD;
        private System.Windows.Forms.RadioButton optXMLA;
        private System.Windows.Forms.GroupBox grpServer;
        private System.Windows.Forms.TextBox txtURL;
        private System.Windows.Forms.Label lblURL;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.GroupBox grpProperties;
        private System.Windows.Forms.TabControl tbProperties;
        private System.Windows.Forms.TabPage tpColumns;
        private System.Windows.Forms.CheckedListBox lstColumns;
        private System.Windows.Forms.TabPage tpFilters;
        private System.Windows.Forms.CheckedListBox lstFilters;
        private System.Windows.Forms.TabPage tpMeasures;
        private System.Windows.Forms.CheckedListBox lstMeasures;
        private System.Windows.Forms.TabPage tpRows;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.TabPage tpCatalog;
        private System.Windows.Forms.CheckedListBox lstRows;
        private System.Windows.Forms.Label lblCube;
        private System.Windows.Forms.Label lblCatalog;
        private System.Windows.Forms.ComboBox cboCube;
        private System.Windows.Forms.ComboBox cboCatalog;
        private System.Windows.Forms.Panel pnlProperties;
        private System.Windows.Forms.TextBox txtRows;
        private System.Windows.Forms.Label lblRows;
        private System.Windows.Forms.TextBox txtMeasures;
        private System.Windows.Forms.Label lblMeasures;
        private System.Windows.Forms.TextBox txtFilters;
        private System.Windows.Forms.Label lblFilters;
        private System.Windows.Forms.TextBox txtColumns;
        private System.Windows.Forms.Label lblColumns;
        private System.Windows.Forms.TextBox txtCube;
        private System.Windows.Forms.Label lblCube2;
        private System.Windows.Forms.TextBox txtCatalog;
        private System.Windows.Forms.Label lblCatalog2;
        private System.Windows.Forms.Button cmdReset;
        private System.Windows.Forms.Button cmdConnect;
    }
}

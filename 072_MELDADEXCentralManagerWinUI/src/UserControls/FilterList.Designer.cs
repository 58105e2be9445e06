using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    public class FilterList : UserControl
    {
        #region Component Designer generated code

        public FilterList()
        {
            _splitContainer1 = new System.Windows.Forms.SplitContainer();
            _lblName = new Infragistics.Win.Misc.UltraLabel();
            _chkAll = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            _lstAttribute = new Infragistics.Win.UltraWinListView.UltraListView();
            _splitContainer1.Panel1.SuspendLayout();
            _splitContainer1.Panel2.SuspendLayout();
            _splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_chkAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_lstAttribute)).BeginInit();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            _splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            _splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            _splitContainer1.IsSplitterFixed = true;
            _splitContainer1.Location = new System.Drawing.Point(0, 0);
            _splitContainer1.Name = "splitContainer1";
            _splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            _splitContainer1.Panel1.Controls.Add(_lblName);
            _splitContainer1.Panel2.Controls.Add(_chkAll);
            _splitContainer1.Panel2.Controls.Add(_lstAttribute);
            _splitContainer1.Size = new System.Drawing.Size(173, 252);
            _splitContainer1.SplitterDistance = 25;
            _splitContainer1.TabIndex = 0;
            // 
            // lblName
            // 
            _lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            _lblName.Location = new System.Drawing.Point(3, 3);
            _lblName.Name = "lblName";
            _lblName.Size = new System.Drawing.Size(167, 19);
            _lblName.TabIndex = 0;
            _lblName.Text = MELDADEX.APP.Resources.CentralResource.LBL_DIM_NAME;
            // 
            // chkAll
            // 
            _chkAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            _chkAll.Location = new System.Drawing.Point(3, 201);
            _chkAll.Name = "chkAll";
            _chkAll.Size = new System.Drawing.Size(167, 21);
            _chkAll.TabIndex = 1;
            _chkAll.Text = MELDADEX.APP.Resources.CentralResource.LBL_INCLUDE_ALL;
            // 
            // lstAttribute
            // 
            _lstAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            _lstAttribute.Location = new System.Drawing.Point(3, 2);
            _lstAttribute.Name = "lstAttribute";
            _lstAttribute.Size = new System.Drawing.Size(167, 194);
            _lstAttribute.TabIndex = 0;
            _lstAttribute.Text = "ultraListView1";
            _lstAttribute.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            _lstAttribute.ViewSettingsList.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            _lstAttribute.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // ctlFilterList
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_splitContainer1);
            Name = "ctlFilterList";
            Size = new System.Drawing.Size(173, 252);
            _splitContainer1.Panel1.ResumeLayout(false);
            _splitContainer1.Panel2.ResumeLayout(false);
            _splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(_chkAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_lstAttribute)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #region Public Property
        /// <summary>
        /// DimensionCount
        /// </summary>
        public MELDADEX.Central.Models.Enums.DimensionCount DimensionCount
        {
            get { return _dimensionCount; }
            set { _dimensionCount = value; }
        }
        #endregion

        #region Private Properties
        private System.Windows.Forms.SplitContainer
            _splitContainer1;

        private Infragistics.Win.Misc.UltraLabel
            _lblName;

        private Infragistics.Win.UltraWinEditors.UltraCheckEditor
            _chkAll;

        private Infragistics.Win.UltraWinListView.UltraListView
             _lstAttribute;

        private MELDADEX.Central.Models.Enums.DimensionCount _dimensionCount;
        #endregion
    }
}

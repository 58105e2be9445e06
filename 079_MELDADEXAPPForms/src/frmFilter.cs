/*
 * Hosts an RrAdvFilter control in a fixed dialog with Apply, OK and Cancel buttons. Callers pass
 * conditions through SetFilters and a lookup rule through SetLookupRule, show the dialog, then
 * read the result with GetFilters.
 */
using System;
using Infragistics.Win.Misc;
using MELDADEX.APP.Resources;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.Forms
{
	public class frmFilter : System.Windows.Forms.Form
	{
		private RrAdvFilter AdvFilter;
		private UltraButton cmdOK;
		private UltraButton cmdCancel;
		private UltraButton cmdApply;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmFilter(IModuleContext context)
		{
			InitializeComponent();
			// AdvFilter is created in InitializeComponent, so Init must follow it.
			AdvFilter.Init(context);
			cmdApply.Text=AppResource.UPDATEPO_LBL_APPLY;
            cmdOK.Text = AppResource.CMD_OK;
			cmdCancel.Text = AppResource.CMD_CANCEL;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdOK = new Infragistics.Win.Misc.UltraButton();
			this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
			this.cmdApply = new Infragistics.Win.Misc.UltraButton();
			this.AdvFilter = new RrAdvFilter();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(216, 296);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 2;
			this.cmdOK.Text = "OK";
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(300, 296);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// cmdApply
			// 
			this.cmdApply.Location = new System.Drawing.Point(132, 296);
			this.cmdApply.Name = "cmdApply";
			this.cmdApply.Size = new System.Drawing.Size(75, 23);
			this.cmdApply.TabIndex = 1;
			this.cmdApply.Text = "Apply";
			this.cmdApply.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdApply.Click += new System.EventHandler(this.cmdApply_Click);
			// 
			// AdvFilter
			// 
			this.AdvFilter.Location = new System.Drawing.Point(4, 4);
			this.AdvFilter.Name = "AdvFilter";
			this.AdvFilter.Size = new System.Drawing.Size(372, 288);
			this.AdvFilter.TabIndex = 0;
			this.AdvFilter.Load += new System.EventHandler(this.AdvFilter_Load);
			// 
			// frmFilter
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(378, 323);
			this.Controls.Add(this.cmdApply);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.AdvFilter);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmFilter";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Filter";
			this.Activated += new System.EventHandler(this.frmFilter_Activated);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmFilter_Activated(object sender, System.EventArgs e)
		{
			// Runs on every activation, so the field editor is reactivated each time the dialog
			// regains focus.
			AdvFilter.ActivateFieldEditor();
		}

		private void cmdApply_Click(object sender, System.EventArgs e)
		{
			// The dialog closes with OK only when AdvFilter.Apply succeeds; otherwise it stays
			// open. The OK button closes without calling Apply.
			if (AdvFilter.Apply())
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}

		public bool SetFilters(rrFilterConditions filters,string key)
		{
			return AdvFilter.SetFilters(filters,key);

		}
		public void SetLookupRule(ILookupFormRule rule)
		{
			AdvFilter.LookupRule = rule;
		}
		public rrFilterConditions GetFilters()
		{
			return AdvFilter.GetFilters();
		}

		private void AdvFilter_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}

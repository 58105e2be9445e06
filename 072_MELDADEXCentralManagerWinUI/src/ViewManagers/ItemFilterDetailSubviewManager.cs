/*
 * Places an advanced filter editor and Apply, OK and Cancel buttons on an ItemFilter form, so the
 * form works as an item filter dialog. Initialize builds the controls and hooks the form's Load
 * event. SetContext must be called before the form loads, because the Load handler reads the
 * context's DataSource. On load, the editor opens on a table that comes from the context or is
 * built by the controller, any filters already stored on the form are restored, and a table view
 * is created. Apply and OK copy the editor's conditions into _filters, onto the form and into that
 * view, and FilterText reads them back from the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.APP.Forms;
using System.Drawing;
using System.ComponentModel;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers 
{
    public class ItemFilterDetailSubviewManager : IViewManager<ItemFilter> 
    {
        private IModuleContext modContx;
        private DetailContext _context;
        /// <summary>
        /// Supplies the module context for the editor and builds the table for data sources that do
        /// not carry one.
        /// </summary>
        private readonly ItemFilterController _controller;
        /// <summary>
        /// Created once in the constructor and refilled by every Apply or OK click, so the form and
        /// this manager hold the same object after the first click.
        /// </summary>
        public rrFilterConditionsEdit _filters;
        public rrTableView _view;
        private ItemFilter _form;
        RrAdvFilter AdvFilter;

        private UltraButton cmdOK;
        private UltraButton cmdCancel;
        private UltraButton cmdApply;

        List<string> list = new List<string>();

        public ItemFilterDetailSubviewManager(ItemFilterController controller) 
        {
            this._controller = controller;
            this._filters = new rrFilterConditionsEdit();
        }

        public ItemFilterDetailSubviewManager SetContext(DetailContext context) 
        {
            this._context = context;
            return this;
        }

        /// <summary>
        /// AdvFilter exists only after Initialize, so calling this earlier throws a
        /// NullReferenceException.
        /// </summary>
        public bool SetFilters(rrFilterConditions filters, string key) 
        {
            return AdvFilter.SetFilters(filters, key);
        }

        private void _form_Activated(object sender, EventArgs e) 
        {
            AdvFilter.ActivateFieldEditor();
        }


        private void CmdOK_Click(object sender, EventArgs e) 
        {
            // Takes the editor's current conditions; the form and the view only receive what is
            // copied here.
            this._filters.Copy(AdvFilter.GetFilters());
            this._form._filters = _filters;
             
            // The view is the source of FilterText, so FilterText only shows these conditions
            // after this copy.
            this._view.CopyFilters(_filters.GetFilters());
        }

        /// <summary>
        /// The view is created in the Load handler, so reading this before the form has loaded
        /// throws a NullReferenceException.
        /// </summary>
        public String FilterText
        {
            get 
            {
                return this._view.FilterText;
            }
        }

        private void _form_Load(object sender, EventArgs e) 
        {
            // Must run before Open so the editor has its module context when the table is
            // attached.
            AdvFilter.Init(_controller.moduleContext);
            rrTable tbl = null;
            // Bulk item maintenance, the memorized reports, the inventory and store group wizards bring
            // their own table in the context; other sources build one through the controller.
            if (_context.DataSource == DataSourceKind.ItemMaintenanceBulk || _context.DataSource == DataSourceKind.ActiveReport
                || _context.DataSource == DataSourceKind.InvWizard_PopUp_ItemFilter || _context.DataSource == DataSourceKind.RrtableCommon)
                tbl = _context.rrtable;
            else
                tbl = _controller.Build(_context.DataSource);

            AdvFilter.Open(tbl, "Number");
            // Earlier filters are restored only when the form holds at least one condition; a null
            // or empty set leaves the editor blank.
            if (_form._filters != null && _form._filters.Count() > 0) 
            {
                AdvFilter.SetFilters(_form._filters.GetFilters(), "ItemLookupCode");
            }
            // Created after the editor is filled, and used as the target of CopyFilters when OK or
            // Apply is clicked.
            this._view = new rrTableView(tbl);
        }

        public void Initialize(ItemFilter form, IContainer Container) 
        {
            this._form = form;

            this.cmdApply = new UltraButton();
            this.cmdOK = new UltraButton();
            this.cmdCancel = new UltraButton();
            this.AdvFilter = new RrAdvFilter();
            this._form.SuspendLayout();

            // cmdApply
            this.cmdApply.DialogResult = DialogResult.OK;
            this.cmdApply.Location = new Point(133, 300);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new Size(75, 23);
            this.cmdApply.TabIndex = 4;
            this.cmdApply.Text = "Apply";
            // Apply and OK share one handler and both carry DialogResult.OK, so both store the
            // filters in the same way.
            this.cmdApply.Click += new EventHandler(this.CmdOK_Click);

            //
            // cmdOK
            //
            this.cmdOK.DialogResult = DialogResult.OK;
            this.cmdOK.Location = new Point(217, 300);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 5;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new EventHandler(this.CmdOK_Click);
            //
            // cmdCancel
            //
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(301, 300);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "Cancel";
            // The handler is empty, so Cancel copies nothing and _filters and the form's filters
            // keep their previous values.
            this.cmdCancel.Click += new EventHandler(this.CmdCancel_Click);
            //
            // AdvFilter
            //
            this.AdvFilter.Location = new Point(7, 6);
            this.AdvFilter.Name = "AdvFilter";

            this.AdvFilter.Size = new Size(372, 288);
            this.AdvFilter.TabIndex = 7;

            this._form.AutoScaleDimensions = new SizeF(6.0F, 13.0F);
            this._form.AutoScaleMode = AutoScaleMode.Font;
            this._form.ClientSize = new Size(383, 330);
            this._form.Controls.Add(this.AdvFilter);
            this._form.Controls.Add(this.cmdApply);
            this._form.Controls.Add(this.cmdOK);
            this._form.Controls.Add(this.cmdCancel);
            this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
            this._form.MaximizeBox = false;
            this._form.MaximizeBox = false;
            this._form.StartPosition = FormStartPosition.CenterParent;
            this._form.Name = "frmFilter";
            this._form.Text = "Filter";

            this._form.ResumeLayout(false);
            // Registered last, so the Load handler runs only after the controls are added and the
            // layout is resumed.
            this._form.Load += new EventHandler(this._form_Load);
        }

        private void CmdCancel_Click(object sender, EventArgs e) 
        {
        }
    }
}

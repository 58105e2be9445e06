using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// The base of the framework's forms: the module context a form works in, its form number
    /// and the key its window settings are kept under, and the lookup rule its lookups use.
    /// FormLoaded runs when the form is loaded and FormUnloaded when it has closed.
    /// </summary>
    public class frmBase : Form
    {
        protected IModuleContext _ctx;
        protected ILookupFormRule _lookupRule;
        private int _formId;

        public frmBase()
        {
        }

        public frmBase(IModuleContext ctx)
        {
            if (ctx == null) throw new ArgumentNullException("ctx");
            _ctx = ctx;
        }

        public static string MakeFormKey(int ID)
        {
            return ModuleAppHelper.CreateFormKey(ID);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int FormID
        {
            get { return _formId; }
            set { _formId = value; }
        }

        [Browsable(false)]
        public string FormKey
        {
            get { return MakeFormKey(_formId); }
        }

        [Browsable(false)]
        public IModuleContext Context
        {
            get { return _ctx; }
        }

        protected virtual void FormLoaded()
        {
        }

        protected virtual void FormUnloaded()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode) FormLoaded();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (!DesignMode) FormUnloaded();
            base.OnFormClosed(e);
        }
    }
}

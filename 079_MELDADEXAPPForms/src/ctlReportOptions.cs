using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core.Shared;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Báo cáo tùy chọn.
    /// </summary>
    [ToolboxItem(false)]
    public partial class ctlReportOptions : UserControl
    {
        // Private variables        
        protected readonly BindingSrcExt _bindExt;
        /// <summary>
        /// Both fields stay null until Init runs, so Init must come before LookupRule is assigned.
        /// </summary>
        protected IModuleContext _ctx;
        protected ILookupFormRule _lookupRule;

        /// <summary>
        /// Khởi tạo một instance mới.
        /// </summary>
        public ctlReportOptions()
        {
            // Required designer support
            InitializeComponent();

            // Explicitly created a BindingSrcExt object, it will enable the ChangeNotification
            // option of the BindingSrc object.
            _bindExt = new BindingSrcExt(recSource);
            _bindExt.ChangeNotification = true;
        }

        /// <summary>
        /// Chuẩn bị khởi tạo báo cáo.
        /// </summary>
        /// <param name="ctx">Đối tượng context.</param>
        public void Init(IModuleContext ctx)
        {
            // Check input exception
            if (ctx == null)
            {
                throw new ArgumentNullException("context");
            }

            // Var initialize
            _ctx = ctx;
            // The context's rule is kept as the default, and LookupRule falls back to it when set
            // to null.
            _lookupRule = ctx.LookupRule;
        }

        /// <summary>
        /// Mở báo cáo tùy chọn.
        /// </summary>
        /// <param name="ro">Dữ liệu tùy chọn.</param>
        public virtual void Open(roBase ro)
        {
            // Check input exception
            if (ro == null)
            {
                throw new ArgumentNullException("report");
            }

            if (ro != null)
            {
                // Every control bound through recSource now reads and writes this criteria object.
                recSource.DataSource = ro;
            }
        }

        /// <summary>
        /// Giao diện hứng sự kiện winform này gọi đến.
        /// </summary>
        public virtual void Apply()
        {
        }

        /// <summary>
        /// Catch the event of LookupRule property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILookupFormRule LookupRule
        {
            get { return _lookupRule; }
            // Null falls back to the context's rule, so this setter needs Init to have run first;
            // otherwise _ctx is null and it throws.
            set { _lookupRule = value == null ? _ctx.LookupRule : value; }
        }
    }
}

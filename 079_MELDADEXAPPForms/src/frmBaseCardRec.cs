using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Forms.Common;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Base class for forms extending the class baseCardRec.
    /// Ensure all functionality required for derived forms extending this class
    /// </summary>
    /// <remarks>
    /// Changes on the record binding source are tracked; the form reports changes while the
    /// bound record is modified. Committing the record resets the modified state and resetting
    /// the record reloads the current item of the binding source.
    /// </remarks>
    public class frmBaseCardRec : MELDADEX.APP.Forms.frmBaseCard
    {
        #region Properties

        protected readonly BindingSrcExt _bindExt;

        /// <summary>
        /// Determines whether the form is in a saveable state w.r.t. to form data
        /// </summary>
        /// <remarks>
        /// This property indicates whether the record bound to the form has been modified.
        /// </remarks>
        protected override bool HasChanges
        {
            get
            {
                return _bindExt.Modified;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor only to meet the Designers requirements (for debugging mostly).
        /// </summary>
        public frmBaseCardRec()
            : base()
        { }

        public frmBaseCardRec(IModuleContext ctx)
            : base(ctx)
        {
            KeyUp += new KeyEventHandler(frmBaseCard_KeyUp);

            // Only this constructor creates _bindExt, so HasChanges and CommitRecord rely on the
            // form being built with a module context rather than the designer constructor.
            _bindExt = new BindingSrcExt(recSource);

            _bindExt.ChangeNotification = true;
        }

        #endregion

        #region Functions

        protected override void CommitRecord()
        {
            // This only clears the tracked modified state. HasChanges then reports false until the
            // bound record is edited again.
            _bindExt.ResetModified();
        }

        protected override void ResetRecord()
        {
            // Raises a change for the current item only, so bound controls reread its values while
            // other rows are left as they are.
            recSource.ResetCurrentItem();
        }

        #endregion

        #region Event Handler

        private void frmBaseCard_KeyUp(object sender, KeyEventArgs e)
        {
            FormHelper.HandleEscapeKey(this, e);
        }

        #endregion

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.recSource)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlCard
            // 
            this.pnlCard.Location = new System.Drawing.Point(4, 146);
            this.pnlCard.Size = new System.Drawing.Size(646, 196);
            // 
            // frmBaseCardRec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(654, 346);
            this.Name = "frmBaseCardRec";
            ((System.ComponentModel.ISupportInitialize)(this.recSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

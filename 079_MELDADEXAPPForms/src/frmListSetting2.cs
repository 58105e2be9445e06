using System.Windows.Forms;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core;
using MELDADEX.APP.Forms.Common;
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Forms
{
    public partial class frmListSetting2 : Form
    {
        #region Constructor
        public frmListSetting2()
        {
            // OK and Cancel close the dialog through their DialogResult values alone.
            InitializeComponent();
        }
        #endregion
    }
}

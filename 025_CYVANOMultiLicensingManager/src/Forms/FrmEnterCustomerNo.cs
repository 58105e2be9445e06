/*
 * Dialog that asks for a customer number and hands it back through the public CustNo field once it
 * closes. Ok closes only on text that parses as an int; Cancel sets CustNo to 0.
 */
using System;
using System.Windows.Forms;
using CYVANO.MultiLicensingManager.Properties;

namespace CYVANO.MultiLicensingManager.Forms
{
    public partial class FrmEnterCustomerNo : Form
    {
        public FrmEnterCustomerNo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Ok button; input such as "12a" fails parsing, shows an error and leaves the
        /// dialog open with focus on the editor.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            int CustNo;
            if (!int.TryParse(ultraTextEditor1.Text, out CustNo))
            {
                MessageBox.Show(Resource1.VAL_MUSTBE_NUMBER, Resource1.TITLE_LICENSEING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ultraTextEditor1.Focus();
                return;
            }
            this.CustNo = Convert.ToInt32(ultraTextEditor1.Value);
            Close();
        }

        private void ultraTextEditor1_Leave(object sender, EventArgs e)
        {

        }


        private void btncancel_Click(object sender, EventArgs e)
        {
            CustNo = 0;
            Close();
        }

        /// <summary>
        /// Read this field after the dialog closes.
        /// </summary>
        public int CustNo;

        private void FrmEnterCustomerNo_Load(object sender, EventArgs e)
        {
            
        }
    }
}

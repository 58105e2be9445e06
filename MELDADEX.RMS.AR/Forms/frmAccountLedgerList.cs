namespace MELDADEX.RMS.AR.Forms
{
    public class frmAccountLedgerList
    {
        public bool Open() { throw new System.NotImplementedException(); } // TODO
        public void Prepare(object obj, bool arg1, bool arg2) { throw new System.NotImplementedException(); } // TODO
        public void ShowDialog() { throw new System.NotImplementedException(); } // TODO
    }
}

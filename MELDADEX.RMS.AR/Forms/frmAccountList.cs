namespace MELDADEX.RMS.AR.Forms
{
    public class frmAccountList
    {
        public bool Open() { throw new System.NotImplementedException(); } // TODO
        public void Prepare(object obj) { throw new System.NotImplementedException(); } // TODO
        public void ShowDialog() { throw new System.NotImplementedException(); } // TODO
    }
}

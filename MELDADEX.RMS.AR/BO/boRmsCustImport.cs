namespace MELDADEX.RMS.AR.BO
{
    public class boRmsCustImport
    {
        public string List { get; set; }
        public string Parameters { get; set; }
    }
}

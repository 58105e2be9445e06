using MELDADEX.RMS.AR.BO;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The customer import's context: the import the wizard filled.
    /// </summary>
    public class ImportCustomerDetailContext : DetailContext
    {
        public boRmsCustImport BO { get; set; }
    }
}

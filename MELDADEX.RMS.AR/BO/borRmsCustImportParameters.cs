// Stand-in for the legacy AR customer import's options.
namespace MELDADEX.RMS.AR.BO
{
    public class borRmsCustImportParameters
    {
        public bool ImportBalance { get; set; }
    }
}

using System.Collections.Generic;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    /// <summary>
    /// The licence server's reply to the store list request: the stores that can be reset.
    /// </summary>
    public class ResetStore
    {
        public List<Stores> Stores { get; set; }
    }
}

using System;

namespace MELDADEX.RMS.DB
{
    /// <summary>
    /// A cashier who logged in: key, number, name and security level (0 is full access).
    /// </summary>
    [Serializable]
    public class recCashier
    {
        public int ID { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public int SecurityLevel { get; set; }
    }
}

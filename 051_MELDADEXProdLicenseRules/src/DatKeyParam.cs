/*
 * Holds the settings of one license key: an optional expiry date and one-byte version, options and
 * seat values. It is marked Serializable so BinaryFormatter can write it, and its public
 * parameterless constructor lets XmlSerializer build it. The four-argument constructor sets every
 * field at once.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace MELDADEX.ProdLicense.Rules
{
    [Serializable]
    [Guid("44F9EFFA-CFB0-11E1-BBDD-8B536188709B")]
    public class DatKeyParam
    {
        public DateTime? ExpireDate { get; set; }
        public Byte Version { get; set; }
        public Byte Options { get; set; }
        public Byte Seats { get; set; }

        public DatKeyParam()
        {
        }

        public DatKeyParam(DateTime? expireDate, Byte version, Byte options, Byte seats)
        {
            ExpireDate = expireDate;
            Version = version;
            Options = options;
            Seats = seats;
        }
    }
}

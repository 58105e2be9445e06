/*
 * Describes a store by its identity, address and tax fields, all public strings that XmlSerializer
 * writes and reads. The attributes below keep some members out of the XML.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace MELDADEX.ProdLicense.Rules
{
    [Serializable]
    [Guid("47B03C7F-FB9A-47B4-8ED3-108B2BF1E2C7")]
    public class DatStore
    {
        public String Code { get; set; }
        public String Name { get; set; }
        public String Address { get; set; }
        public String Street { get; set; }
        public String Zip { get; set; }
        public String City { get; set; }
        public String County { get; set; }
        public String State { get; set; }
        public String Country { get; set; }
        public String TaxId { get; set; }
        /// <summary>
        /// XmlIgnore keeps this flag and the Phone and Fax values out of XmlSerializer output, so
        /// they are lost on an XML round trip.
        /// </summary>
        [XmlIgnore]
        public bool isExtData { get; set; }
        [XmlIgnore]
        public String Phone { get; internal set; }
        [XmlIgnore]
        public String Fax { get; internal set; }
        /// <summary>
        /// This is an internal field, and XmlSerializer handles only public members, so Email is
        /// not written to XML either.
        /// </summary>
        internal string Email;
    }
}

/*
 * Describes a product by number, code, name, float version, kind byte and secret code, and can be
 * written in binary or XML form. The KIND_ constants give the byte values meant for Kind and are
 * visible only inside the assembly.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace MELDADEX.ProdLicense.Rules
{
    [Serializable]
    [Guid("3B707062-CFB0-11E1-AC7C-87536188709B")]
    public class DatProduct
    {
        internal const byte KIND_TERMINAL = 0;
        internal const byte KIND_MANAGER = 1;
        internal const byte KIND_APPLICATION = 2;
        internal const byte KIND_UNKNOWN = 5;

        public Int32 Number { get; set; }
        public String Code { get; set; }
        public String Name { get; set; }
        public float Version { get; set; }
        public Byte Kind { get; set; }
        public string SecretCode { get; set; }

        public DatProduct() { }
        /// <summary>
        /// SecretCode is not set by this constructor and stays null until it is assigned.
        /// </summary>
        public DatProduct(Int32 number, String code, String name, float version, Byte kind)
        {
            Number = number;
            Code = code;
            Name = name;
            Version = version;
            Kind = kind;
        }
    }
}

using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    /// <summary>
    /// Base Extended model Class
    /// </summary>
    public abstract class BaseExtModel : CacheableModelBase, IExtModel
    {
        /// <summary>
        /// Extended Model Reference ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Extended Model ID
        /// </summary>
        [Key]
        public int EntryId { get; set; }

        /// <summary>
        /// Data of Extended Model as XML
        /// </summary>
        public string XmlData { get; set; }
    }
}

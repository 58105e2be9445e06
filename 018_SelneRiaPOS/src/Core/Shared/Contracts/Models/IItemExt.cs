using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{    
    /// <summary>
    /// The Interface of Item Ext
    /// </summary>
    [MetaData.InterfaceMetadata("IItemExt", "IItemExt", "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5", true, false, "Model")]
    public interface IItemExt : ICacheableModel
    {
        /// <summary>
        /// itemext id
        /// </summary>
        [Key]
        int ID { get; set; }
        /// <summary>
        /// itemext itemid
        /// </summary>
        int ItemID { get; set; }
        /// <summary>
        /// itemext xmldata
        /// </summary>
        string XmlData { get; set; }
    }

	[MetaData.InterfaceMetadata("IItemExtFactory", "IItemExtFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
	public interface IItemExtFactory : ICacheableFactory<IItemExt>
	{
		/// <summary>
		/// Looks up by the owning item's ID, not by this record's own ID.
		/// </summary>
		IItemExt GetByItemID(int itemID);

		/// <summary>
		/// The array holds item IDs, not IItemExt IDs.
		/// </summary>
		void UpdateCache(int[] itemIDList);
	}
}

/*
 * Describes a cacheable item message with a title, message text, an age limit stored as a short,
 * and an HQID alongside its ID.
 */
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	[MetaData.InterfaceMetadata("IItemMessage", "IItemMessage", "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5", true, false, "Model")]
	public interface IItemMessage : ICacheableModel
	{
		short AgeLimit { get; set; }
		int HQID { get; set; }
		int ID { get; set; }
		string Message { get; set; }
		string Title { get; set; }
	}
}

/*
 * Describes a message from one cashier to another within a store, with a title, text, sent and
 * read dates, and a Deleted flag.
 */
using System;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	[MetaData.InterfaceMetadata("IMessage", "IMessage", "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5", true, false, "Model")]
	public interface IMessage : IModel, INotifyPropertyChanged
	{
		DateTime DateRead { get; set; }
		DateTime DateSent { get; set; }
		bool Deleted { get; set; }
		int FromCashierID { get; set; }
		int ID { get; set; }
		int StoreID { get; set; }
		string Text { get; set; }
		string Title { get; set; }
		int ToCashierID { get; set; }
	}
}

/*
 * Describes a cacheable display channel with a name, a ShowCurrentItem flag, a LastUpdated time
 * and its collection of INetDisplayURL entries.
 */
using System;
using SelneRia.POS.Core.Shared.BaseClasses;
using System.Collections.ObjectModel;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	[MetaData.InterfaceMetadata("INetDisplayChannel", "INetDisplayChannel", "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5", true, false, "Model")]
	public interface INetDisplayChannel : ICacheableModel
	{
		int ID { get; set; }
		bool ShowCurrentItem { get; set; }
		string Name { get; set; }
		DateTime LastUpdated { get; set; }
		ObservableCollection<INetDisplayURL> NetDisplayURLs { get; set; }
	}
}

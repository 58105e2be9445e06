/*
 * Declares a cacheable display URL entry that belongs to a channel through ChannelID and carries a
 * Seconds value and an OrderPosition, plus a factory that fetches the entries for one channel.
 */
using System;
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	[MetaData.InterfaceMetadata("INetDisplayURL", "INetDisplayURL", "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5", true, false, "Model")]
	public interface INetDisplayURL : ICacheableModel
	{
		int ID { get; set; }
		int ChannelID { get; set; }
		string URL { get; set; }
		int Seconds { get; set; }
		int OrderPosition { get; set; }
		DateTime LastUpdated { get; set; }
	}

	[MetaData.InterfaceMetadata("INetDisplayChannelFactory", "INetDisplayChannelFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
	public interface INetDisplayURLFactory : ICacheableFactory<INetDisplayURL>
	{
		IEnumerable<INetDisplayURL> GetCollectionByChannelID( int channelID );
	}
}

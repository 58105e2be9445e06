/*
 * Creates sync GUIDs for a store ID, up to a stated maximum store ID.
 */
using System;

namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface ISyncGuidGenerator
	{
		Guid GenerateSyncGuid(ushort storeId);
		ushort MaxStoreId { get; }
	}
}

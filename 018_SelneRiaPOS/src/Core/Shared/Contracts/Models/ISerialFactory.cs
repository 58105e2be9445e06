using System.Collections.Generic;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the Serialfactory entity
    /// </summary>
    [InterfaceMetadata("ISerialFactory", "ISerialFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
    public interface ISerialFactory : IFactory<ISerial>, IReadOnlyFactory<ISerial>
    {
        /// <summary>
        /// GetByItemIDAndSerialNumber
        /// </summary>
        /// <param name="id">item ID</param>
        /// <param name="serialNumber1">serial number one</param>
        /// <param name="serialNumber2">serial number two</param>
        /// <param name="serialNumber3">serial number three</param>
        /// <returns>returns Serial matching the data passed</returns>
        ISerial GetByItemIDAndSerialNumber(int id, string serialNumber1, string serialNumber2, string serialNumber3);

        /// <summary>
        /// GetBySerialNumber
        /// </summary>
        /// <param name="serialNumber1">Serial number 1 contract instance</param>
        /// <param name="serialNumber2">Serial number 2 contract instance</param>
        /// <param name="serialNumber3">Serial number 3 contract instance</param>
        /// <returns>return the serial instance</returns>
        ISerial GetBySerialNumber(string serialNumber1, string serialNumber2, string serialNumber3);

        /// <summary>
        /// GetCollectionByItemID
        /// </summary>
        /// <param name="itemID">id</param>
        /// <returns>Collection of serials</returns>
        IEnumerable<ISerial> GetCollectionByItemID(int itemID);

        /// <summary>
        /// GetCollectionByItemIDAndSerialNumber
        /// </summary>
        /// <param name="id">item id</param>
        /// <param name="serialNumber1">serial number 1 contract instance</param>
        /// <param name="serialNumber2">serial number 2 contract instance</param>
        /// <param name="serialNumber3">serial number 3 contract instance</param>
        /// <returns>collection matching the data passed</returns>
        IEnumerable<ISerial> GetCollectionByItemIDAndSerialNumber(int id, string serialNumber1, string serialNumber2, string serialNumber3);

        /// <summary>
        /// GetByTransactionEntryID
        /// </summary>
        /// <param name="transactionEntryID">id</param>
        /// <returns>Serial matching the data passed</returns>
        ISerial GetByTransactionEntryID(int transactionEntryID);

        /// <summary>
        /// GetByTransactionEntryID
        /// </summary>
        /// <param name="transactionEntryID">id</param>
        /// <returns>Serial matching the data passed</returns>
        ISerial GetByTransactionEntryID(int transactionEntryID, string connectionString);

        /// <summary>
        ///  GetByTransactionEntryIDs
        /// </summary>
        /// <param name="transactionEntryIDs">Refund Items</param>
        /// <returns>Serial matching the data passed</returns>
        IEnumerable<ISerial> GetByTransactionEntryIDs(IList<int> transactionEntryIDs);

        /// <summary>
        /// GetByID
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>Serial matching the data passed</returns>
        ISerial GetByID(int id);

        /// <summary>
        /// UpdateSerialById
        /// </summary>
        /// <param name="id">id</param>
        void UpdateSoldSerialById(int id);

        /// <summary>
        /// This looks a serial up by item ID and voucher number. It takes one string, unlike the
        /// three serial-number strings of the lookups above. It returns a single ISerial, not a
        /// collection, so if several serials share the item and voucher number the caller sees only
        /// one of them. Use GetCollectionByItemID and filter when every match is needed. A null
        /// result cannot be told apart from a lookup that found nothing, so callers must check for
        /// null before using the returned serial.
        /// </summary>
        ISerial GetByItemIDAndVoucherNumber(int itemID, string voucherNumber);
    }
}

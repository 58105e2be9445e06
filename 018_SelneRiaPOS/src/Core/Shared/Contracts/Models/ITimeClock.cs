/*
 * Models one time clock record for a cashier in a store and batch. TimeOut is nullable, so a
 * record can exist before any clock-out time is set. TimeElapsed is a settable string, not a
 * TimeSpan.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
    "ITimeClock",
    "ITimeClock",
    "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5",
    true,
    false,
    "Model")]
    public interface ITimeClock : IModel
    {
        int ID { get; set; }
        int StoreID { get; set; }
        int CashierID { get; set; }
        DateTime TimeIn { get; set; }
        DateTime? TimeOut { get; set; }
        int BatchNumber { get; set; }
        string TimeElapsed { get; set; }

    }
}

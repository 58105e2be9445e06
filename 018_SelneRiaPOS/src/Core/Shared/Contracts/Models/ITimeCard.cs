/*
 * Models a cashier's time card at a store register. It holds clock-in and clock-out times, a
 * cashier profile string and Hours as a double. Here TimeOut is non-nullable, unlike in
 * ITimeClock.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
    "ITimeCard",
    "ITimeCard",
    "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5",
    true,
    false,
    "Model")]
    public interface ITimeCard : IModel
    {
        int ID { get; set; }
        int StoreID { get; set; }
        int RegisterID { get; set; }
        int CashierID { get; set; }
        DateTime TimeIn { get; set; }
        DateTime TimeOut { get; set; }
        string CashierProfile { get; set; }
        double Hours { get; set; }

    }
}

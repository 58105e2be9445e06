/*
 * Declares the serial tab contract: a read-write enumSerialNumberCount setting and SetSerialList,
 * which receives a sequence of SerialViewModel rows.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISerialTabStandardItemDetailViewModel
    {
        enumSerialNumberCount serialNumberCount { get; set; }
        void SetSerialList(IEnumerable<SerialViewModel> serials);
    }
}

/*
 * Declares one read-write list of TenderDenominationsModel on top of IBaseToolbarViewModel and
 * IBaseViewModel.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
   public interface ITenderDenominationModel : IBaseToolbarViewModel, IBaseViewModel
    {
      List<TenderDenominationsModel> lsttenderDenomination { get; set; }
    }
}

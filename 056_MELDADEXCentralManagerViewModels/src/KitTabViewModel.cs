using System;
using System.Collections.Generic;
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A kit component as the kit tab lists it.
    /// </summary>
    public class KitTabViewModel : MELDADEX.Central.Models.KitModel
    {
        public string Description { get; set; }
        public bool IsDeleted { get; set; }
        public string ItemLookupCode { get; set; }
        public decimal Price { get; set; }
    }
}

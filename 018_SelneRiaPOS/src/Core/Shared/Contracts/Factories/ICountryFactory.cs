/*
 * Country factory that adds to the inherited save, create, get-all and get-by-ID members a way to
 * load the country list from a JSON file.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    [InterfaceMetadata("ICountryFactory", "ICountryFactory", "6A39252B-87C5-4792-9955-79B40417725A", true, false, "Factory")]
    public interface ICountryFactory : IFactory<ICountry>
    {
        List<ICountry> GetListCountryFromJsonFile();
    }
}

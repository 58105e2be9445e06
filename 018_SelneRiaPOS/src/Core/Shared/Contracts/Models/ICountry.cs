/*
 * Describes a country by its code and name, holding its states as a mutable list.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using BaseClasses;
    using System.Collections.Generic;

    public interface ICountry : IModel
    {
        string CountryCode { get; set; }

        string CountryName { get; set; }

        List<IState> States { get; set; }
    }
}

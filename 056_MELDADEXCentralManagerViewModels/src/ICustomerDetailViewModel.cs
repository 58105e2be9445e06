/*
 * Declares a customer's editable fields plus the setup calls and menu lists a detail screen needs.
 * Besides the identity, address and contact strings, it carries five each of custom text, number
 * and date fields. It also holds tax and pricing choices, a picture name and notes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Manager.ViewModels.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// TODO
    /// </summary>
    public interface ICustomerDetailViewModel
    {
        /// <summary>
        /// Both account flags are read-only; InitializeAR separately takes whether an account
        /// exists.
        /// </summary>
        bool CreateNewARAccount { get; }
        bool UpdateExistingARAccount { get; }
        string AccountNumber { get; set; }
        string Title { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string Company { get; set; }
        string Address { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string State { get; set; }
        string Zip { get; set; }
        string Country { get; set; }
        string PhoneNumber { get; set; }
        string FaxNumber { get; set; }
        string EmailAddress { get; set; }
        string CustomText1 { get; set; }
        string CustomText2 { get; set; }
        string CustomText3 { get; set; }
        string CustomText4 { get; set; }
        string CustomText5 { get; set; }
        double CustomNumber1 { get; set; }
        double CustomNumber2 { get; set; }
        double CustomNumber3 { get; set; }
        double CustomNumber4 { get; set; }
        double CustomNumber5 { get; set; }
        /// <summary>
        /// Custom dates are nullable, so an unset date is null, while custom numbers are plain
        /// doubles with no empty state.
        /// </summary>
        DateTime? CustomDate1 { get; set; }
        DateTime? CustomDate2 { get; set; }
        DateTime? CustomDate3 { get; set; }
        DateTime? CustomDate4 { get; set; }
        DateTime? CustomDate5 { get; set; }
        bool Employee { get; set; }
        bool TaxExempt { get; set; }
        string TaxNumber { get; set; }
        IdAndName[] PriceLevels { get; set; }
        int PriceLevel { get; set; }
        string Notes { get; set; }
        float CurrentDiscount { get; set; }
        void InitializeAR(bool arAccountExists);
        /// <summary>
        /// The only member here that returns a Task.
        /// </summary>
        Task InitializeUIAsync();
        string PictureName { get; set; }
        /// <summary>
        /// Takes a sequence of CustomCaptionModel values rather than single caption strings.
        /// </summary>
        void SetCaptions(IEnumerable<CustomCaptionModel> captions);
        /// <summary>
        /// The menu members hold choice lists: string arrays for country, state and title, and
        /// IdAndName values for price levels.
        /// </summary>
        string[] CountryMenu { get; set; }
        DateTime LastUpdated { get; set; }
        IEnumerable<IdAndName> PriceLevelMenu { get; set; }
        string[] StateMenu { get; set; }
        string[] TitleMenu { get; set; }
    }
}

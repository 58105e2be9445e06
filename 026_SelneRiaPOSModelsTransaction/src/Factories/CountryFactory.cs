/*
 * Supplies the countries and their states from a JSON file rather than from the database: the
 * single shared factory reads the file on every call and maps each entry to a CountryModel holding
 * StateModel entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// The countries and their states for the customer address, read from Countries.json beside
    /// the program: [{ "CountryCode": "US", "CountryName": "...", "States": [{ "StateName": "..." }] }].
    /// </summary>
    internal class CountryFactory : FactoryBase<ICountry, CountryModel>, ICountryFactory
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards; the private constructor
        /// keeps other code from making a second one.
        /// </summary>
        private static CountryFactory instance;

        private CountryFactory() : base() { }

        public static CountryFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CountryFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            // No table backs this factory; its data comes only from the file.
            get { return string.Empty; }
        }

        /// <summary>
        /// An empty list when the file is absent.
        /// </summary>
        public List<ICountry> GetListCountryFromJsonFile()
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Countries.json");
            if (!File.Exists(file))
            {
                return new List<ICountry>();
            }

            // Reads and parses the whole file on each call with no caching; content that is not a
            // JSON array makes JArray.Parse throw, and a missing field casts to a null string.
            return JArray.Parse(File.ReadAllText(file)).Select(country => (ICountry)new CountryModel
            {
                CountryCode = (string)country["CountryCode"],
                CountryName = (string)country["CountryName"],
                States = (country["States"] as JArray ?? new JArray()).Select(state => (IState)new StateModel
                {
                    // Each state copies its country's code; a country with no States array gets an
                    // empty list rather than null.
                    CountryCode = (string)country["CountryCode"],
                    StateName = (string)state["StateName"]
                }).ToList()
            }).ToList();
        }
    }
}

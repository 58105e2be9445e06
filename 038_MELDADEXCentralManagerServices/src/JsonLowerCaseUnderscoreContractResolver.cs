/*
 * Serializes property names in lower case, with an underscore before every capital except a
 * leading one: "StoreId" becomes "store_id" and "ID" becomes "i_d".
 */
using Newtonsoft.Json.Serialization;
using System;
using System.Text.RegularExpressions;

namespace MELDADEX.Central.Manager.Services
{
    public class JsonLowerCaseUnderscoreContractResolver : DefaultContractResolver
    {
        private readonly Regex _regex = new Regex("(?!(^[A-Z]))([A-Z])");

        protected override string ResolvePropertyName(string propertyName)
        {
            return _regex.Replace(propertyName, "_$2").ToLower();
        }
    }
}

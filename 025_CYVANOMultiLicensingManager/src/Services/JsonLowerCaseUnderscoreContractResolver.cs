/*
 * Serialises property names in lower case with an underscore before each capital except the first:
 * CustomerNumber becomes customer_number, and ID becomes i_d.
 */
using Newtonsoft.Json.Serialization;
using System.Text.RegularExpressions;
namespace CYVANO.MultiLicensingManager.Services
{
    public class JsonLowerCaseUnderscoreContractResolver : DefaultContractResolver
    {
        readonly Regex _regex = new Regex(@"(?!(^[A-Z]))([A-Z])");
        protected override string ResolvePropertyName(string propertyName)
        {
            return _regex.Replace(propertyName, "_$2").ToLower();
        }
    }
}

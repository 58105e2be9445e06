namespace MELDADEX.APP.Common
{
    /// <summary>
    /// A country and its international dialling code.
    /// </summary>
    public class datCountryPhone
    {
        public datCountryPhone(string name, string code)
        {
            Name = name;
            Code = code;
        }

        public string Name { get; }

        public string Code { get; }
    }
}

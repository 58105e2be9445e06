using MELDADEX.Communication.Core.Base.Generators;

namespace MELDADEX.Central.Communication.Generators
{
    /// <summary>
    /// The central server's SQL generator for the business objects its hub receives.
    /// </summary>
    public class MELDEZOServerSqlGenerator : ISqlGenerator
    {
    }
}

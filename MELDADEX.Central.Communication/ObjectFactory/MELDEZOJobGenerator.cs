using MELDADEX.Central.Communication.Generators;
using MELDADEX.Communication.Core.Helpers;

namespace MELDADEX.Central.Communication.ObjectFactory
{
    /// <summary>
    /// The classic central's job generator: the server's, with the foreign keys it is given.
    /// </summary>
    public class MELDEZOJobGenerator : MELDEZOServerJobGenerator
    {
        public MELDEZOJobGenerator(ForeignKeyHolder foreignKeyHolder)
            : base(foreignKeyHolder)
        {
        }
    }
}

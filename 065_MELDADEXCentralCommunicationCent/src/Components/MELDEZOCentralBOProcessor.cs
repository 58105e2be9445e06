/*
 * Business-object processor that differs from its base only in returning a new
 * MELDEZOServerSqlGenerator on every read of SqlGenerator.
 */
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Flash.Components;

namespace MELDADEX.Central.Communication.Central.Components
{
    public class MELDEZOCentralBOProcessor : MELDADEXFlashBOProcessor
    {
        public override ISqlGenerator SqlGenerator => new MELDEZOServerSqlGenerator();
    }
}

using MELDADEX.Communication.Core.Base.Generators;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// Applies the business objects a hub receives to its database, through the SQL generator of
    /// the program that runs the hub.
    /// </summary>
    public abstract class MELDADEXFlashBOProcessor : MELDADEXFlashServiceComponent
    {
        public abstract ISqlGenerator SqlGenerator { get; }
    }
}

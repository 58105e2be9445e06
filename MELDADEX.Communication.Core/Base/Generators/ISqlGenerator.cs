namespace MELDADEX.Communication.Core.Base.Generators
{
    /// <summary>
    /// Turns the business objects a hub receives into SQL for its own database.
    /// </summary>
    public interface ISqlGenerator
    {
    }
}

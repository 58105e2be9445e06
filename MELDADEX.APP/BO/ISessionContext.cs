namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The business context of a session (the POS add-in's, a service's): the one the session's
    /// business objects are made for.
    /// </summary>
    public interface ISessionContext : IBusinessContext
    {
    }
}

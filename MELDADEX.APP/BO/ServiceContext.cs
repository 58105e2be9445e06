namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The business context that a service (the AR add-in's session, the AR remoting API) works
    /// in, on the database of the connection string.
    /// </summary>
    public class ServiceContext
    {
        public ServiceContext(string connectionString)
        {
            Context = new SessionContext(connectionString);
        }

        public IBusinessContext Context { get; }
    }
}

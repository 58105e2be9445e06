namespace MELDADEX.Framework.DependencyInjection
{
    /// <summary>
    /// How long a registered type's instance lives: one for all, one per scope, or one per request.
    /// </summary>
    public enum Lifetime
    {
        Singleton,
        Scoped,
        Transient
    }
}

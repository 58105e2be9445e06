namespace MELDADEX.Framework.Structural
{
    /// <summary>
    /// A component that is made first and given its argument after.
    /// </summary>
    public interface IRMHInitializableComponent<TArgument>
    {
        void Initialize(TArgument argument);
    }
}

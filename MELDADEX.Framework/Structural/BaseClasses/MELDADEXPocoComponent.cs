namespace MELDADEX.Framework.Structural.BaseClasses
{
    /// <summary>
    /// Base of the plain settings objects that are saved as they are.
    /// </summary>
    public abstract class MELDADEXPocoComponent
    {
    }
}

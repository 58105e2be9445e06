namespace SelneRia.POS.Core.Shared.Attributes
{
    /// <summary>
    /// The is unique key attribute.
    /// </summary>
    [System.AttributeUsage(
        System.AttributeTargets.Property | System.AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class IsUniqueKeyAtribute : System.Attribute
    {
    }
}

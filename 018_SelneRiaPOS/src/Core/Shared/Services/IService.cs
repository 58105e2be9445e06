namespace SelneRia.POS.Core.Shared.Services
{
    /// <summary>
    /// Marks a class that ServiceProvider hands out through GetService&lt;T&gt; and IsRegistered&lt;T&gt;.
    /// </summary>
    public interface IService
    {
    }
}

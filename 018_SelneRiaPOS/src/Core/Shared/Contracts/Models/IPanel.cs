namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// A panel row of the [Panel] table: the layout view reads its markup through
    /// IBaseLayoutAndPanel.
    /// </summary>
    public interface IPanel
    {
    }
}

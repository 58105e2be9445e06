namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// A layout row of the [Layout] table: the layout view reads its markup through
    /// IBaseLayoutAndPanel.
    /// </summary>
    public interface ILayout
    {
    }
}

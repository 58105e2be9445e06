namespace SelneRia.POS.Core.Shared.Contracts.InfoPanels
{
    /// <summary>
    /// Marks the info panel content that shows the customer's details. The info panel puts its own
    /// customer view first only when no loaded content carries this mark, so an extension's
    /// customer view takes its place.
    /// </summary>
    public interface ICustomerInfoPanelView
    {
    }
}

/*
 * Two-line pole display message: each line has text, an effect, an update rate, a date-and-time
 * flag and a scroll change size, plus a description and a store id.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using BaseClasses;

    public interface IPoleDisplayMessage : IModel
    {
        int ID { get; set; }
        string Description { get; set; }
        string MessageLine1 { get; set; }
        short EffectLine1 { get; set; }
        short UpdateRateLine1 { get; set; }
        bool DateAndTimeLine1 { get; set; }
        short ScrollChangeSizeLine1 { get; set; }
        string MessageLine2 { get; set; }
        short EffectLine2 { get; set; }
        short UpdateRateLine2 { get; set; }
        bool DateAndTimeLine2 { get; set; }
        short ScrollChangeSizeLine2 { get; set; }
        int StoreID { get; set; }
    }
}

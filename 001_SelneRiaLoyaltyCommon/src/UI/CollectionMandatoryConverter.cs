/*
 * Marks mandatory PointCollectionRule values bold through the shared MandatoryConverter logic.
 */
using SelneRia.Loyalty.Common.Models.Enums;

namespace SelneRia.Loyalty.Common.UI
{
    public class CollectionMandatoryConverter : MandatoryConverter<PointCollectionRule>
    {
    }
}

/*
 * Marks mandatory LoyaltyRule values bold through the shared MandatoryConverter logic.
 */
using SelneRia.Loyalty.Common.Models.Enums;

namespace SelneRia.Loyalty.Common.UI
{
    public class LoyaltyMandatoryConverter : MandatoryConverter<LoyaltyRule>
    {

    }
}

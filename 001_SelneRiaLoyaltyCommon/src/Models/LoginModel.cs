/*
 * Declares an empty ModelBase subclass that adds no members of its own.
 */
using SelneRia.CustomExtension.Framework.Data;


namespace SelneRia.Loyalty.Common.Models
{
    public class LoginModel : ModelBase
    {
    }
}

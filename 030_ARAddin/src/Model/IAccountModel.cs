/*
 * Exposes a single read-only boAccountModel through its AccountModel property.
 */
namespace ARAddin.Model
{
    public interface IAccountModel
    {
        boAccountModel AccountModel { get; }
    }
}

/*
 * Defines a model type whose Init accepts a tender entry.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace ARAddin.Model
{
    public class ChargeOnAccountModel
    {
        public void Init(ITenderEntry tender)
        {
        }
    }
}

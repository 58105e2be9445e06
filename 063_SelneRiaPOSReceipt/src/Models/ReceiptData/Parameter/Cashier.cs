/*
 * Exposes an optional cashier's ID, name and number to the receipt. With a cashier, the Map helper
 * runs, then the explicit assignments set these fields. Without one, they keep their defaults
 * before the base step runs.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Receipt.Helpers;

namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    internal class Cashier : ParameterBase
    {
        #region Cashier Properties

        private readonly ICashier _cashier;

        public Cashier()
        {
        }

        public Cashier(ICashier cashier)
        {
            _cashier = cashier;
        }

        [ParameterValue]
        public string Number { get; set; }

        [ParameterValue]
        public string Name { get; set; }

        [ParameterValue]
        public string FirstName { get; set; }

        [ParameterValue]
        public int ID { get; set; }

        [ParameterValue]
        public bool Loaded { get; set; }

        #endregion

        protected override void OnGetParameterValue()
        {
            if (_cashier != null)
            {
                this.Map(_cashier);
                ID = _cashier.ID;
                // FirstName and Name both take the cashier's single Name value.
                FirstName = _cashier.Name;
                Name = _cashier.Name;
                Number = _cashier.Number;
            }

            base.OnGetParameterValue();
        }
    }
}

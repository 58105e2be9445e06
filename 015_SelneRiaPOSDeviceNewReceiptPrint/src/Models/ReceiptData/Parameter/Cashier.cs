/*
 * Gives receipt templates the cashier's number, full name, first name and ID, assigned after Map
 * is applied to the cashier passed in. With no cashier these keep their defaults, and Loaded is
 * not assigned here.
 */
using System;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class Cashier : ParameterBase
    {
        private ICashier _cashier;

        public Cashier()
        {
        }

        public Cashier(ICashier cashier)
        {
            this._cashier = cashier;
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

        protected override void OnGetParameterValue()
        {
            if (this._cashier != null)
            {
                this.Map(this._cashier);
                this.ID = this._cashier.ID;
                // The first name is the text before the first space, e.g. "Ana Ruiz" gives "Ana";
                // a null name gives an empty string, and a name starting with a space also yields
                // an empty first name.
                this.FirstName = this._cashier.Name?.Split(' ')?.FirstOrDefault() ?? string.Empty;
                this.Name = this._cashier.Name;
                this.Number = this._cashier.Number;
            }

            // Called whether or not a cashier was given.
            base.OnGetParameterValue();
        }
    }
}

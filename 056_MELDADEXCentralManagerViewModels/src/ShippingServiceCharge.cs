namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// One of a shipping service's charge brackets as the screen lists it: the charge and the
    /// value (weight or amount) it starts at. Empty cells stay null.
    /// </summary>
    public class ShippingServiceCharge
    {
        public ShippingServiceCharge()
        {
        }

        public ShippingServiceCharge(decimal? charge, decimal? value)
        {
            Charge = charge;
            Value = value;
        }

        public decimal? Charge { get; set; }
        public decimal? Value { get; set; }
    }
}

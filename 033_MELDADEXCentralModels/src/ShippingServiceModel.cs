/*
 * Holds one shipping service of a carrier with fifteen numbered charge and value pairs, and gives
 * indexed access to them. The four Get and Set methods build a property name such as "Charge3"
 * from the index and reach that property by reflection. This lets callers loop over brackets 1 to
 * 15 instead of naming each property.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A service of a shipping carrier: its 15 charge brackets, each a charge and the value
    /// (weight or amount) it applies from, numbered 1 to 15.
    /// </summary>
    public class ShippingServiceModel : SynchronizableModel
    {
        public int CarrierID { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public int ChargeByWeight { get; set; }
        public bool Interpolate { get; set; }
        public decimal Charge1 { get; set; }
        public decimal Value1 { get; set; }
        public decimal Charge2 { get; set; }
        public decimal Value2 { get; set; }
        public decimal Charge3 { get; set; }
        public decimal Value3 { get; set; }
        public decimal Charge4 { get; set; }
        public decimal Value4 { get; set; }
        public decimal Charge5 { get; set; }
        public decimal Value5 { get; set; }
        public decimal Charge6 { get; set; }
        public decimal Value6 { get; set; }
        public decimal Charge7 { get; set; }
        public decimal Value7 { get; set; }
        public decimal Charge8 { get; set; }
        public decimal Value8 { get; set; }
        public decimal Charge9 { get; set; }
        public decimal Value9 { get; set; }
        public decimal Charge10 { get; set; }
        public decimal Value10 { get; set; }
        public decimal Charge11 { get; set; }
        public decimal Value11 { get; set; }
        public decimal Charge12 { get; set; }
        public decimal Value12 { get; set; }
        public decimal Charge13 { get; set; }
        public decimal Value13 { get; set; }
        public decimal Charge14 { get; set; }
        public decimal Value14 { get; set; }
        public decimal Charge15 { get; set; }
        public decimal Value15 { get; set; }
        // The service command's insert names it; nothing sets it, so a service is written without one.
        public System.DateTime? LastUpdated { get; set; }

        /// <summary>
        /// GetCharge(3) looks up the public property Charge3 and returns its value. An index
        /// outside 1 to 15 finds no property, so GetProperty returns null and the call throws.
        /// </summary>
        public decimal? GetCharge(int i)
        {
            return (decimal)GetType().GetProperty("Charge" + i).GetValue(this);
        }

        /// <summary>
        /// Uses the same lookup as GetCharge on the ValueN properties, so GetValue(15) reads
        /// Value15.
        /// </summary>
        public decimal? GetValue(int i)
        {
            return (decimal)GetType().GetProperty("Value" + i).GetValue(this);
        }

        /// <summary>
        /// Writes to ChargeN through reflection. Names are matched by text at run time, so renaming
        /// a ChargeN or ValueN property breaks these four methods without a compile error.
        /// </summary>
        public void SetCharge(int i, decimal charge)
        {
            GetType().GetProperty("Charge" + i).SetValue(this, charge);
        }

        public void SetValue(int i, decimal value)
        {
            GetType().GetProperty("Value" + i).SetValue(this, value);
        }
    }
}

/*
 * Loads two price rounding rules into frmPriceRound with Init, changes the second rule's range end
 * and ticks its multiple box through the form's editors, then reads the form back into a new
 * two-rule rrPriceRounding with Read. Values the test did not touch must survive the round trip.
 */
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Forms;
using MELDADEX.SR.Rules;
using Xunit;

namespace APP.Tests
{
    [Collection("Store")]
    public class FormTests
    {
        private readonly StoreFixture _store;

        public FormTests(StoreFixture store)
        {
            _store = store;
        }

        [Fact]
        public void PriceRoundingRulesAreShownEditedAndReadBack()
        {
            // Rule 1 ends at 10 and rounds to multiples of 0.05. Rule 2 ends at 100 and ends
            // prices with 0.99.
            var rules = new rrPriceRounding(2) { RangeFrom = 0.5m, Method = rrPriceRoundingMethod.RoundDown };
            rules.Add(new rrPriceRoundingRule { RangeTo = 10m, MultipleOf = 0.05m, DoMultiple = true });
            rules.Add(new rrPriceRoundingRule { RangeTo = 100m, EndPriceWith = 0.99m, DoEndPrice = true });
            using (var form = new frmPriceRound(new Host(_store.Context).Core))
            {
                Assert.True(form.Init(rules));
                StoreFixture.Field<UltraNumericEditor>(form, "numRangeTo2").Value = 50m;
                StoreFixture.Field<UltraCheckEditor>(form, "chkMultiple2").Checked = true;
                var read = new rrPriceRounding(2);
                // The target gets two empty rules, one for each rule shown in the form.
                read.Add(new rrPriceRoundingRule());
                read.Add(new rrPriceRoundingRule());
                Assert.True(form.Read(read));
                Assert.Equal(0.5m, read.RangeFrom);
                Assert.Equal(rrPriceRoundingMethod.RoundDown, read.Method);
                Assert.Equal(10m, read[0].RangeTo);
                Assert.True(read[0].DoMultiple);
                Assert.Equal(50m, read[1].RangeTo);
                Assert.True(read[1].DoMultiple);
                // Rule 2 keeps the 0.99 price ending from Init alongside the newly ticked
                // multiple.
                Assert.Equal(0.99m, read[1].EndPriceWith);
                // The second range starts one cent above the first one's end.
                Assert.Equal(10.01m, System.Convert.ToDecimal(StoreFixture.Field<UltraNumericEditor>(form, "numRangeFr2").Value));
            }
        }
    }
}

/*
 * Fills the loyalty program with either a fixed or a variable points schedule, then the except
 * list, misc settings and accelerator from the same source. The choice comes from rows in
 * tblMiscSettings matched by exact string comparison, so a flag of "true" or "TRUE" does not
 * count.
 */
using System.Collections.Generic;
using System.Linq;
using SelneRia.Loyalty.BusinessLogic.Models;

namespace SelneRia.Loyalty.Manager.ViewModels.Configuration
{
    public partial class HeroPointMigration
    {
        private void ParsePointCollectionSchedule(LoyaltyHelperModel loyaltyProgram , dynamic pointCollection)
        {
            // The fixed flag is checked first, so it wins when both flags are "True".
            var parsedCollection = (pointCollection.tblMiscSettings as IList<dynamic>)
                .FirstOrDefault(o => o.Setting == "UseFixedPointsFlag" && o.Value == "True");

            if (parsedCollection != null)
            {
                parsedCollection = (pointCollection.tblMiscSettings as IList<dynamic>).FirstOrDefault(o => o.Setting == "FixedPointsValue");
                if (parsedCollection != null)
                {
                    ParseFixedPoints(loyaltyProgram, parsedCollection.Value);
                    ParseExceptList(loyaltyProgram, pointCollection); 
                    ParseMiscSettings(loyaltyProgram, pointCollection.tblMiscSettings);
                    ParseAccelerator(loyaltyProgram, pointCollection);
                }
                // A fixed flag without a FixedPointsValue row still returns here, leaving the
                // program unchanged and never checking the variable flag.
                return;
            }                

            parsedCollection = (pointCollection.tblMiscSettings as IList<dynamic>)
                .FirstOrDefault(o => o.Setting == "UseVariablePointsFlag" && o.Value == "True");
            // When neither flag row reads "True", nothing is parsed.
            if (parsedCollection != null)
            {
                ParseVariablePoints(loyaltyProgram, pointCollection.tblPointsSchedule);
                ParseExceptList(loyaltyProgram, pointCollection);
                ParseMiscSettings(loyaltyProgram, pointCollection.tblMiscSettings);
                ParseAccelerator(loyaltyProgram, pointCollection);
            }
        }
     }
}

/*
 * Builds the central access-rule tree from nested static classes, each holding a key, a display
 * name and a Build method. The top-level Build joins the Worksheets and LoyaltyPrivileges
 * branches. Worksheets.Build appends its POPlanner child after its own rule, so a parent rule
 * comes before its children in the array. Child keys are made from the parent's KEY, so every
 * descendant key depends on the parent's number.
 */
using MELDADEX.APP.Common;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.Services.Data.Sercurity
{
    public class CentralAccessTokens
    {
        public static rrAccessRule[] Build()
        {
            List<rrAccessRule> availableTokens = new List<rrAccessRule>();

            availableTokens.AddRange(CentralAccessTokens.Worksheets.Build());

            availableTokens.AddRange(CentralAccessTokens.LoyaltyPrivileges.Build());

            return availableTokens.ToArray();
        }

        public static class Worksheets
        {
            public static string NAME { get { return "Worksheets"; } }

            /// <summary>
            /// Worksheets.KEY is the parent of POPlanner.KEY. Changing this number therefore
            /// changes every key beneath it.
            /// </summary>
            public static readonly string KEY = AccessTokenHelper.Create(300);

            public static rrAccessRule[] Build()
            {
                List<rrAccessRule> accessTokens = new List<rrAccessRule>
                {
                    new rrAccessRule(KEY, NAME, false, false)
                };

                accessTokens.AddRange(CentralAccessTokens.Worksheets.POPlanner.Build());

                return accessTokens.ToArray();
            }

            public static class POPlanner
            {
                public static string NAME { get { return "340-PO Planner"; } }

                /// <summary>
                /// Reading Worksheets.KEY runs that class's static initialization first, so the
                /// parent key is already set when this line uses it.
                /// </summary>
                public static readonly string KEY = AccessTokenHelper.Create(CentralAccessTokens.Worksheets.KEY, 10);

                /// <summary>
                /// This line must stay below KEY. Static field initializers run in textual order,
                /// so if it moved above KEY it would read KEY while KEY is still null.
                /// </summary>
                public static readonly string SHOWCOSTINFO = AccessTokenHelper.Create(KEY, "10");

                public static rrAccessRule[] Build()
                {
                    return new List<rrAccessRule>
                {
                    new rrAccessRule(KEY, NAME, false, false),
                    new rrAccessRule(SHOWCOSTINFO, "Show cost information", false, false)
                }.ToArray();
                }
            }
        }

        public static class LoyaltyPrivileges
        {
            public static string NAME { get { return  "Loyalty Privileges"; } }
            
            public static readonly string KEY = AccessTokenHelper.Create(992);

            /// <summary>
            /// Derived from KEY with the same "10" suffix that POPlanner's SHOWCOSTINFO uses. The
            /// two differ only through their parent keys.
            /// </summary>
            public static readonly string ALLOWED_TO_ACCESS_THE_LOYALTY_PROGRAM = AccessTokenHelper.Create(KEY, "10");

            public static rrAccessRule[] Build()
            {
                return new List<rrAccessRule>
                {
                    new rrAccessRule(KEY, NAME, false, false),
                    new rrAccessRule(ALLOWED_TO_ACCESS_THE_LOYALTY_PROGRAM, APP.Resources.AppResource.LBL_ALLOWED_TO_ACCESS_THE_LOYALTY_PROGRAM, false, false),
                }.ToArray();
            }
        }
    }


}

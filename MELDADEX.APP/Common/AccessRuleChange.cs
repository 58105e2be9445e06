using System.Collections.Generic;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// What a toggle in the role editor changed: the whole tree (Complete) or the rules listed.
    /// </summary>
    public class AccessRuleChange
    {
        public AccessRuleChange(bool complete, IList<rrAccessRuleEdit> rules)
        {
            Complete = complete;
            Rules = rules;
        }

        public bool Complete { get; }

        public IList<rrAccessRuleEdit> Rules { get; }
    }
}

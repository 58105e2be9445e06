using System.Collections.Generic;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Gathers the access rules of an application and its extensions, each token once, in the
    /// order they were added.
    /// </summary>
    public class AccessRuleBuilder
    {
        private readonly List<rrAccessRule> _rules = new List<rrAccessRule>();
        private readonly HashSet<string> _keys = new HashSet<string>();

        public void Add(rrAccessRule[] rules)
        {
            if (rules == null) return;
            foreach (rrAccessRule rule in rules)
            {
                if (rule != null && _keys.Add(rule.Key)) _rules.Add(rule);
            }
        }

        public rrAccessRule[] Select()
        {
            return _rules.ToArray();
        }
    }
}

using System.Collections.Generic;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// An access rule as a role's editor holds it: the rule's token and caption, its place in the
    /// tree (children, level) and the state the role gives it. Value is true for access, false for
    /// none and null where the children differ; with ViewOnly true the access is view only.
    /// </summary>
    public class rrAccessRuleEdit
    {
        public rrAccessRuleEdit(string id, string name, bool readOnly)
        {
            ID = id;
            Name = name;
            OnlyFullAccessOrNoAccess = !readOnly;
            Value = false;
            ViewOnly = false;
        }

        public string ID { get; }

        public string Name { get; }

        public int Level { get; internal set; }

        public rrAccessRuleEdit Parent { get; internal set; }

        public List<rrAccessRuleEdit> Children { get; internal set; }

        public bool? Value { get; set; }

        public bool? ViewOnly { get; set; }

        /// <summary>A rule made without a read-only level: it is granted in full or not at all.</summary>
        public bool OnlyFullAccessOrNoAccess { get; }

        public bool? OnlyViewOnly { get; set; }
    }
}

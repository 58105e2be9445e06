using System.Collections.Generic;
using System.Linq;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Edits the privileges of a user role: the rules added form a tree by their tokens ("300" holds
    /// "300.10"), under one root. A role's privileges are tokens: "ID" grants the rule and all under
    /// it, "ID:1" grants them view only, "ID:0" takes the rule away, "00" grants everything.
    /// </summary>
    public class AccessRuleEditor
    {
        public const string ROOT_ID = "0";

        private readonly List<rrAccessRuleEdit> _rules = new List<rrAccessRuleEdit>();
        private readonly Dictionary<string, rrAccessRuleEdit> _byId = new Dictionary<string, rrAccessRuleEdit>();

        public AccessRuleEditor()
        {
            Root = new rrAccessRuleEdit(ROOT_ID, "All", false) { Children = new List<rrAccessRuleEdit>() };
            _byId[ROOT_ID] = Root;
        }

        public rrAccessRuleEdit Root { get; }

        public rrAccessRuleEdit this[string id]
        {
            get { return id != null && _byId.TryGetValue(id, out var rule) ? rule : null; }
        }

        /// <summary>
        /// Adds the rules a role can be given (a token already there stays once); each goes under
        /// the nearest rule whose token its own starts with.
        /// </summary>
        public void AddRules(rrAccessRule[] rules)
        {
            if (rules == null) return;
            foreach (var rule in rules)
            {
                if (rule == null || rule.Hidden || _byId.ContainsKey(rule.Key)) continue;
                var edit = new rrAccessRuleEdit(rule.Key, rule.Name, rule.ReadOnly);
                _rules.Add(edit);
                _byId[rule.Key] = edit;
            }

            Root.Children.Clear();
            foreach (var rule in _rules) rule.Children = null;
            foreach (var rule in _rules)
            {
                var parent = FindParent(rule.ID);
                if (parent.Children == null) parent.Children = new List<rrAccessRuleEdit>();
                parent.Children.Add(rule);
                rule.Parent = parent;
            }
            SetLevel(Root, 0);
        }

        private rrAccessRuleEdit FindParent(string id)
        {
            for (int dot = id.LastIndexOf('.'); dot > 0; dot = id.LastIndexOf('.', dot - 1))
            {
                if (_byId.TryGetValue(id.Substring(0, dot), out var parent) && parent != Root) return parent;
            }
            return Root;
        }

        private static void SetLevel(rrAccessRuleEdit rule, int level)
        {
            rule.Level = level;
            if (rule.Children != null)
            {
                foreach (var child in rule.Children) SetLevel(child, level + 1);
            }
        }

        /// <summary>Applies a role's saved tokens, in their order; unknown tokens are passed over.</summary>
        public void Load(string[] privileges)
        {
            Set(Root, false, false);
            if (privileges == null) return;

            foreach (var token in privileges)
            {
                if (token == "00")
                {
                    Set(Root, true, false);
                    continue;
                }
                var parts = token.Split(':');
                var rule = this[parts[0]];
                if (rule == null) continue;
                string level = parts.Length > 1 ? parts[1] : null;
                Set(rule, level != "0", level == "1");
            }
            Recalculate(Root);
        }

        /// <summary>
        /// Turns a rule and all under it on (when it was off or mixed) or off, and the rules above it
        /// follow their children. Returns the rules changed, or null when the token is unknown.
        /// </summary>
        public AccessRuleChange Toggle(string id)
        {
            var rule = this[id];
            if (rule == null) return null;

            var changed = new List<rrAccessRuleEdit>();
            Set(rule, rule.Value != true, false, changed);
            for (var parent = rule.Parent; parent != null; parent = parent.Parent)
            {
                Recalculate(parent, deep: false);
                changed.Add(parent);
            }
            return new AccessRuleChange(rule == Root, changed);
        }

        /// <summary>
        /// The role's tokens: a rule granted with all under it as one token, a rule taken away as
        /// "ID:0"; the root itself gives none.
        /// </summary>
        public string[] Extract()
        {
            var tokens = new List<string>();
            if (Root.Children != null)
            {
                foreach (var rule in Root.Children) Extract(rule, tokens);
            }
            return tokens.ToArray();
        }

        private static void Extract(rrAccessRuleEdit rule, List<string> tokens)
        {
            if (rule.Value == true && rule.ViewOnly == false)
            {
                tokens.Add(rule.ID);
            }
            else if (rule.Value == true && rule.ViewOnly == true)
            {
                tokens.Add(rule.ID + ":1");
            }
            else if (rule.Children == null || rule.Children.Count == 0)
            {
                if (rule.Value == false) tokens.Add(rule.ID + ":0");
            }
            else
            {
                foreach (var child in rule.Children) Extract(child, tokens);
            }
        }

        private static void Set(rrAccessRuleEdit rule, bool value, bool viewOnly, List<rrAccessRuleEdit> changed = null)
        {
            rule.Value = value;
            rule.ViewOnly = value && viewOnly;
            changed?.Add(rule);
            if (rule.Children == null) return;
            foreach (var child in rule.Children) Set(child, value, viewOnly, changed);
        }

        /// <summary>A rule with children is on, off or mixed (null) as its children are.</summary>
        private static void Recalculate(rrAccessRuleEdit rule, bool deep = true)
        {
            if (rule.Children == null || rule.Children.Count == 0) return;
            if (deep)
            {
                foreach (var child in rule.Children) Recalculate(child);
            }
            rule.Value = Same(rule.Children.Select(c => c.Value));
            rule.ViewOnly = Same(rule.Children.Select(c => c.ViewOnly));
        }

        private static bool? Same(IEnumerable<bool?> values)
        {
            var distinct = values.Distinct().ToList();
            return distinct.Count == 1 ? distinct[0] : null;
        }
    }
}

/*
 * Represents one node of a role tree whose FullAccess and ViewOnly flags are three-state, where
 * null means the children disagree, and copies each change onto the node's Rule. SetRoleToChild
 * pushes a pair of values down to every descendant. SetRoleToParent rebuilds a node's flags from
 * its direct children and then repeats that for each ancestor up to the root. Every node either
 * method reaches must have a non-null Rule.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using Infragistics.Win.UltraWinTree;
using MELDADEX.Entities.ExtendedProperties;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class Role
    {
        public const string FULLACCESS_COLUMN_NAME = "FullAccess";
        public const string VIEWONLY_COLUMN_NAME = "ViewOnly";
        public const string ID_COLUMN_NAME = "Id";
        public const string PARENT_ROLE_COLUMN_NAME = "ParentRole";
        public const string RULE_COLUMN_NAME = "Rule";

        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Null marks a mixed state, set only by SetRoleToParent when the children differ or one of
        /// them is null.
        /// </summary>
        public bool? FullAccess { get; set; }

        public bool? ViewOnly { get; set; }

        public Role ParentRole { get; set; }
        public List<Role> ChildRoles { get; set; }
        public rrAccessRuleEdit Rule { get; set; }

        /// <summary>
        /// Recurses depth-first, so every descendant gets both values on itself and its Rule; a
        /// null ChildRoles ends a branch. Ancestors are not touched and come into line only through
        /// SetRoleToParent.
        /// </summary>
        public void SetRoleToChild(bool fullAccess, bool viewOnly)
        {
            this.FullAccess = fullAccess;
            this.ViewOnly = viewOnly;

            Rule.Value = fullAccess;
            Rule.ViewOnly = viewOnly;
            if (ChildRoles != null)
            {
                foreach (Role child in ChildRoles)
                {
                    child.SetRoleToChild(fullAccess, viewOnly);
                }
            }

        }

        /// <summary>
        /// For each flag, two markers start true. A true child clears "all false", a false child
        /// clears "all true" and a null child clears both. For example, children true and true give
        /// true, while true and false give null. With null or empty ChildRoles the flags stay as
        /// they are, but the walk up to the parent still happens.
        /// </summary>
        public void SetRoleToParent()
        {
            if (ChildRoles != null)
            {
                bool isTrue = true;
                bool isFalse = true;

                bool viewOnlyTrue = true;
                bool viewOnlyFalse = true;

                foreach (var child in ChildRoles)
                {
                    #region set Role

                    if (child.FullAccess != null)
                    {
                        if (child.FullAccess.Value)
                        {
                            isFalse = false;
                        }
                        else
                        {
                            isTrue = false;
                        }
                    }
                    else
                    {
                        isTrue = false;
                        isFalse = false;
                    }

                    // The flags are rewritten after every child, but since markers are only ever
                    // cleared, the value left after the last child holds for the whole set.
                    if (isTrue == false && isFalse == false)
                    {
                        FullAccess = null;
                        Rule.Value = null;
                    }
                    else if (isTrue)
                    {
                        FullAccess = true;
                        Rule.Value = true;
                    }
                    else if (isFalse)
                    {
                        FullAccess = false;
                        Rule.Value = false;
                    }

                    #endregion

                    #region set view only Role

                    if (child.ViewOnly != null)
                    {
                        if (child.ViewOnly.Value)
                        {
                            viewOnlyFalse = false;
                        }
                        else
                        {
                            viewOnlyTrue = false;
                        }
                    }
                    else
                    {
                        viewOnlyTrue = false;
                        viewOnlyFalse = false;
                    }

                    if (viewOnlyTrue == false && viewOnlyFalse == false)
                    {
                        ViewOnly = null;
                        Rule.ViewOnly = null;
                    }
                    else if (viewOnlyTrue)
                    {
                        ViewOnly = true;
                        Rule.ViewOnly = true;
                    }
                    else if (viewOnlyFalse)
                    {
                        ViewOnly = false;
                        Rule.ViewOnly = false;
                    }

                    #endregion

                }

            }

            // Each ancestor recomputes from its own children, so one call does one pass per level
            // up to the root.
            if (ParentRole != null)
            {
                ParentRole.SetRoleToParent();
            }
        }
    }
}

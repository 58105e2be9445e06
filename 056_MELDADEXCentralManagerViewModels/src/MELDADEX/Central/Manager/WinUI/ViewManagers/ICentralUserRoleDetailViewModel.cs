/*
 * Contract for a user role detail form. It holds a code, a name and over/short limits, and its
 * privileges are written through SetAccessRules and read back through Privileges.
 */
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public interface ICentralUserRoleDetailViewModel
    {
        string FormTitle { get; set; }

        string Code { get; set; }
        string Name { get; set; }
        string Privileges { get; }

        void SetAccessRules(string privileges);

        short OverShortLimitType { get; set; }

        decimal MaxOverShortAmount { get; set; }
        double MaxOverShortPercent { get; set; }
    }
}

using System.Data.SqlClient;
using Dapper;

namespace MELDADEX.Central.Manager.Services.SQL
{
    /// <summary>
    /// Brings every cashier's privileges and over/short limits back in line with the POS role
    /// their login role names (MELDADEX_LoginRole to MELDADEX_ApplicationRole, privileges type 1),
    /// as a role change does for its own cashiers.
    /// </summary>
    public class LegacyCashierPrivilegesResovler
    {
        private const string SqlRepair = @"UPDATE C SET [Privileges]=CAST(CAST([AR].Privileges AS nvarchar) AS INT),MaxOverShortAmount=[AR].[MaxOverShortAmount],
            MaxOverShortPercent=[AR].[MaxOverShortPercent],OverShortLimitType=[AR].[OverShortLimitType]
            FROM [Cashier] C INNER JOIN [MELDADEX_LoginRole] [LR] ON [C].[ID]=[LR].[CashierID]
            INNER JOIN [MELDADEX_ApplicationRole] [AR] ON [LR].[PosRoleID]=[AR].[ID] AND [AR].[PrivilegesType] = 1";

        public void RepairAllCashierPrivileges(SqlConnection connection)
        {
            connection.Execute(SqlRepair);
        }
    }
}

/*
 * Changes a SQL Server login's password with an ALTER LOGIN statement.
 */
using MELDADEX.APP.DB;
using System.Data;

internal static class SqlLoginHelper
{
    public static void ChangeLoginPassword(SqlDatabase database, string login, string password)
    {
        database.ExecuteNonQuery(CommandType.Text, string.Format("ALTER LOGIN {0} WITH PASSWORD = '{1}'", QuoteName(login), EscapeLiteral(password)));
    }

    private static string QuoteName(string name)
    {
        // Doubles each ], so "a]b" becomes "[a]]b]"; null yields "[]".
        return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
    }

    private static string EscapeLiteral(string value)
    {
        // Doubles single quotes inside the literal.
        return (value ?? string.Empty).Replace("'", "''");
    }
}

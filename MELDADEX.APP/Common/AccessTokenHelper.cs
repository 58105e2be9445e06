using System.Globalization;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Access tokens of user roles: a top-level token is its number, a sub-token its parent's
    /// token, a dot, and its own part ("300", "300.10").
    /// </summary>
    public static class AccessTokenHelper
    {
        public static string Create(int token)
        {
            return token.ToString(CultureInfo.InvariantCulture);
        }

        public static string Create(string parentToken, int token)
        {
            return Create(parentToken, token.ToString(CultureInfo.InvariantCulture));
        }

        public static string Create(string parentToken, string token)
        {
            return parentToken + "." + token;
        }
    }
}

using MELDADEX.APP.Common;

/// <summary>
/// Klasa miedzynarodowych tekstow aplikacji AdminBase.
/// </summary>
internal static class AppAdminText
{
    private static System.Resources.ResourceManager resourceMan;

    private static System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if ((resourceMan == null))
            {
                resourceMan = new System.Resources.ResourceManager("MELDADEX.APP.Admin.ResAppAdmin", typeof(AppAdminText).Assembly);
            }
            return resourceMan;
        }
    }

    /// <summary>
    /// Miedzynarodowe teksty.
    /// </summary>
    public static System.Globalization.CultureInfo Culture { get { return ResAppText.Culture; } }

    /// <summary>
    /// Pobiera tekst  identyfikowany identyfikatorem <paramref name="resourceKey"/>.
    /// </summary>
    public static string GetText(string resourceKey)
    {
        return ResourceManager.GetString(resourceKey, Culture);
    }

    /// <summary>
    /// Pobiera tekst identyfikowany identyfikatorem <paramref name="resourceKey"/> i formatuje go argumentami <paramref name="args"/>.
    /// </summary>
    public static string GetFormattedText(string resourceKey, params object[] args)
    {
        return string.Format(Culture, ResourceManager.GetString(resourceKey, Culture), args);
    }
}

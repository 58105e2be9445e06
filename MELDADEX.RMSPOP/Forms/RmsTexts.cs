namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// A message text by its resource key: the application's captions first, then its messages.
    /// </summary>
    public class RmsTexts
    {
        public string this[string key]
        {
            get
            {
                return MELDADEX.APP.Resources.AppResource.ResourceManager.GetString(key, MELDADEX.APP.Resources.AppResource.Culture)
                    ?? MELDADEX.APP.Resources.ResAppText.Text(key);
            }
        }
    }
}

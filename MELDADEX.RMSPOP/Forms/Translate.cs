namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// The caption translator the legacy base forms (072's frmBaseCard and frmBaseList) create; they
    /// call nothing on it, and their captions come from the resources.
    /// </summary>
    public class Translate
    {
    }
}

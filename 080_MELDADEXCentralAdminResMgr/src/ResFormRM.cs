using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Admin.ResMgr
{
    /// <summary>
    /// The captions of the resource manager's forms, found under "form_item" among the head
    /// office's texts; an item without one shows its own name.
    /// </summary>
    public static class ResFormRM
    {
        public static string Text(string form, string item)
        {
            return CentralResource.ResourceManager.GetString(form + "_" + item, CentralResource.Culture) ?? item;
        }
    }
}

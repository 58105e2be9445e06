namespace MELDADEX.APP.BO
{
    /// <summary>
    /// What a user wants to do with a record, which an access check allows or not.
    /// </summary>
    public enum AccessTokenType
    {
        View,
        Add,
        Edit,
        Delete
    }
}

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Members take the implicit values 0, 1 and 2, so reordering changes them.
    /// </summary>
    public enum CardFormAction
    {
        View,
        Add,
        Edit,
        // The legacy card forms' names.
        CardFormActionView = View,
        CardFormActionNew = Add,
        CardFormActionEdit = Edit,
        // The item creation settings forms' names.
        Read = View,
        New = Add,
        ADD = Add,
        AddAction = Add,
        EditAction = Edit,
        // The legacy list reopens its card on the record it moved to (072 frmBaseList).
        Requery,
    }
}

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A business object that tells which of its fields it changed itself, so that the controls
    /// bound to them read them again.
    /// </summary>
    public interface INotifyFieldChanged
    {
        event FieldChangedEventHandler FieldChanged;
    }
}

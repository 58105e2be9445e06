namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The state of a record that a card hands to its owner once an update is done
    /// (<c>onUpdateRecordCompleted</c> of the AR card view managers). No caller names a state.
    /// </summary>
    public enum DataRecState
    {
    }
}

/// <summary>
/// Holds a label and start, end and elapsed tick counts that are all set from outside; nothing here
/// derives the elapsed value from start and end.
/// </summary>
internal class TimingRecord
{
    public string Label { get; set; }
    public long StartTicks { get; set; }
    public long EndTicks { get; set; }
    public long ElapsedTicks { get; set; }
}

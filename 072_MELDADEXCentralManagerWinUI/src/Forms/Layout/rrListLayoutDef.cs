/*
 * Enumerations for list and grid layout settings. They cover the layout kind, three-state grid
 * booleans, column autofit, when a filter is evaluated, record limit handling, and combinable
 * feature flags.
 */
namespace MELDADEX.Central.Manager.WinUI.Forms.Layout
{
  public enum rrListSettingsType
  {
    None = 0,
    Standard = 1,
    Multiband = 2
  }

  public enum rrGridBoolean
  {
    Default,
    False,
    True
  }

  public enum rrGridAutoFit
  {
    None,
    All,
    Last
  }

  public enum rrGridFilterEval
  {
    Default,
    OnExit,
    OnChange
  }

  public enum rrListRecLimitType
  {
    None,
    MaxRec,
    Full
  }

  [System.Flags]
  public enum rrListSettingsFeature
  {
    /// <summary>
    /// Auto Fit Column (true or false)
    /// </summary>    
    AutoFit = 0x00000001,
    SearchBox = 0x00000002,
    Filtering = 0x00000004,
    GroupBy = 0x00000008,
    Summaries = 0x00000010,
    FixHeaders = 0x00000020,
    FixRows = 0x00000040,
    /// <summary>
    /// All sets the eight low bits, so it includes every named feature. Test for one feature with a
    /// bitwise AND or HasFlag.
    /// </summary>
    All = 0x000000FF
  }
}

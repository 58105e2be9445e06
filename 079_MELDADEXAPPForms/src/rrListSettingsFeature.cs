/*
 * Bit flags that combine with bitwise OR. All is 255, which sets every one of the eight low bits.
 */
using System;

namespace MELDADEX.APP.Forms
{
    [Flags]
    public enum rrListSettingsFeature
    {
        AutoFit = 1,
        SearchBox = 2,
        Filtering = 4,
        GroupBy = 8,
        Summaries = 16,
        FixHeaders = 32,
        FixRows = 64,

        All = 255,
        EnableAll = All,
    }
}

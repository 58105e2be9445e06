using System;

namespace MELDADEX.Communication.Core.Models.Enums
{
    /// <summary>
    /// What a job does with its row at the receiving side; Insert | Update inserts the row or
    /// updates the one with the same sync key.
    /// </summary>
    [Flags]
    public enum JobOperation
    {
        None = 0,
        Insert = 1,
        Update = 2,
        Delete = 4
    }
}

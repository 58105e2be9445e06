using System;

namespace MELDADEX.Communication.Core.Models.Enums
{
    /// <summary>
    /// What a job does with its row at the receiving side; Insert | Update (InsertOrUpdate)
    /// inserts the row or updates the one with the same sync key. Replace writes the row as
    /// InsertOrUpdate does and replaces its linked rows; Change updates only the fields the job
    /// carries, of a row that exists. Added (Add) and Modified are Insert and Update;
    /// UpsertNoChanges (the central API's replies) and Download (a store's loyalty data sent up
    /// whole) are InsertOrUpdate.
    /// </summary>
    [Flags]
    public enum JobOperation
    {
        None = 0,
        Insert = 1,
        Update = 2,
        Delete = 4,
        InsertOrUpdate = Insert | Update,
        Replace = 8,
        Change = 16,
        UpsertNoChanges = InsertOrUpdate,
        /// <summary>
        /// A job made of the rows that a query selects (a store's AR postings sent to central).
        /// </summary>
        Select = 32,
        Added = Insert,
        Modified = Update,
        Add = Insert,
        Download = InsertOrUpdate,
        /// <summary>
        /// A row made or joined at the receiving side (a store's new AR customer or cashier): written as
        /// InsertOrUpdate.
        /// </summary>
        Merge = 64,
        /// <summary>
        /// A row that the receiving side writes only where it has none yet (the prerequisites of a job).
        /// </summary>
        InsertIfMissing = 128
    }
}

/*
 * Holds a mask definition in the form sent to the stores; CopyFrom builds one from a MaskViewModel
 * field by field.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A lookup-code mask of the item creation wizard (POP_Mask), as it is sent to the stores.
    /// </summary>
    public class POP_MaskModel : SynchronizableModel
    {
        public int Type { get; set; }
        public string Mask { get; set; }
        public string Seperator { get; set; }
        public long StartNumber { get; set; }
        public string Constant1 { get; set; }
        public string Constant2 { get; set; }
        public string Constant3 { get; set; }

        /// <summary>
        /// Copies SyncGuid along with the mask fields, so the copy keeps the view model's sync
        /// identity. The mask argument must not be null, because its members are read directly.
        /// </summary>
        public static POP_MaskModel CopyFrom(MaskViewModel mask)
        {
            return new POP_MaskModel
            {
                SyncGuid = mask.SyncGuid,
                Type = mask.Type,
                Mask = mask.Mask,
                Seperator = mask.Seperator,
                StartNumber = mask.StartNumber,
                Constant1 = mask.Constant1,
                Constant2 = mask.Constant2,
                Constant3 = mask.Constant3
            };
        }
    }
}

/*
 * Turns a purchasing setting into an application setting row for the stores by copying each field,
 * SyncGuid included.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An application setting row, as it is sent to the stores.
    /// </summary>
    public class RR_ApplicationModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int AppID { get; set; }
        public string Text { get; set; }
        public string Data { get; set; }

        public static RR_ApplicationModel CopyFrom(OrderSettingDataModel setting)
        {
            // IsDeleted is not copied, so it starts false; a null setting throws
            // NullReferenceException.
            return new RR_ApplicationModel
            {
                SyncGuid = setting.SyncGuid,
                ID = setting.ID,
                AppID = setting.AppID,
                Text = setting.Text,
                Data = setting.Data
            };
        }
    }
}

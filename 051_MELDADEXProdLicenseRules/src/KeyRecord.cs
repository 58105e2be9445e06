namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// What identifies one database's key table: its database name and the creation times of the
    /// RR_AppKey table, its primary key and its version default (see KeyDB.ReadKeyRecord).
    /// </summary>
    public class KeyRecord
    {
        public long CreatedTicks { get; set; }
        public long PrimaryKeyTicks { get; set; }
        public long VersionDefaultTicks { get; set; }
        public string DatabaseName { get; set; }
    }
}

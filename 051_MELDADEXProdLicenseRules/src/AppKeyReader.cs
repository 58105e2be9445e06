/*
 * Reads creation timestamps from SQL Server's sys.objects catalog for the dbo.RR_APPKEY table and
 * two of its child objects, and packs them into a TimingRecord. One command object runs three
 * queries in sequence on the caller's connection. The first query confirms the table exists and
 * supplies column ordinals that the third query reuses. The second query adds the current database
 * name.
 */
using System;
using System.Data.SqlClient;

class AppKeyReader
{
    /// <summary>
    /// The connection must already be open. Returns null when no user table dbo.RR_APPKEY exists;
    /// otherwise every timestamp is stored as DateTime.Ticks.
    /// </summary>
    public static TimingRecord ReadAppKeyInfo(SqlConnection connection)
    {
        int createDateOrdinal = 0;
        int typeOrdinal = 0;
        int nameOrdinal = 0;
        string objectType;
        string objectName;
        bool notFound;
        bool isPrimaryKey;
        bool isVersionDefault;
        TimingRecord record = null;
        System.Data.SqlClient.SqlCommand command = connection.CreateCommand();
        try
        {
            command.CommandType = System.Data.CommandType.Text;
            // type N'U' limits the match to user tables, so a view or other object with this name
            // yields no row and the method returns null.
            command.CommandText = "SELECT * FROM sys.objects WHERE object_id = OBJECT_ID('[dbo].[RR_APPKEY]') AND type in (N'U')";
            using (System.Data.SqlClient.SqlDataReader tableReader = command.ExecuteReader())
            {
                bool hasRow = tableReader.Read();
                if (hasRow)
                {
                   // These ordinals are reused by the child query, which is valid only because
                   // both queries select * from sys.objects and so share one column layout.
                   createDateOrdinal = tableReader.GetOrdinal("create_Date"); 
                   typeOrdinal = tableReader.GetOrdinal("type");
                   nameOrdinal = tableReader.GetOrdinal("name");
                   record = new TimingRecord();
                   record.StartTicks = tableReader.GetDateTime(createDateOrdinal).Ticks;
                }
            }
            notFound = record == null;
            if (notFound) return record;
            // The command is reused here only after the previous reader has been disposed, because
            // a connection without MARS allows just one open reader.
            command.CommandText = "SELECT DB_ID() AS DBID, DB_NAME() AS DBNAME, HOST_ID() AS HOSTID, HOST_NAME() AS HOSTNAME";
            using (System.Data.SqlClient.SqlDataReader dbReader = command.ExecuteReader())
            {
                if (dbReader.Read())
                    record.Label = dbReader.GetString(dbReader.GetOrdinal("DBNAME"));
            }
            command.CommandText = "SELECT * FROM sys.objects WHERE parent_object_id = OBJECT_ID('[dbo].[RR_APPKEY]')";
            using (System.Data.SqlClient.SqlDataReader childReader = command.ExecuteReader())
            {
                // Children that match neither name are skipped, so if the primary key or the
                // version default is missing, the matching field is never assigned.
                while (childReader.Read())
                {
                   objectType = childReader.GetString(typeOrdinal).Trim();
                   objectName = childReader.GetString(nameOrdinal).Trim();
                   isPrimaryKey = objectType == "PK" && objectName == "PK_RR_APPKEY";
                   if (isPrimaryKey) 
                   { 
                       record.EndTicks = childReader.GetDateTime(createDateOrdinal).Ticks;
                       continue;
                   }
                   isVersionDefault = objectType == "D" && objectName == "DF_RR_APPKEY_VERSION";
                   if (isVersionDefault)
                       record.ElapsedTicks = childReader.GetDateTime(createDateOrdinal).Ticks;
                }
            }
        }
        finally
        {
            // The finally block releases the command even when a query throws; the readers are
            // already released by their using blocks.
            if (command != null) ((IDisposable)command).Dispose();
        }
        return record;
    }
}

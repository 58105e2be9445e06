// Stand-in for Microsoft SQL Server: one client's session. It runs T-SQL batches, procedures and transactions
// on a SQLite file per database.
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServer;

sealed class SqlError : Exception
{
    public readonly int Number;
    public readonly byte Class;
    public SqlError(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
}

sealed class ReturnSignal : Exception { public object Value; public int Status => Value == null ? 0 : (int)SqlType.ToLong(Value); }

sealed class LoopSignal : Exception { public bool Break; }

sealed class Session : IDisposable
{
    sealed class Var { public object Value; public SqlType Type; }

    const ushort SELECT = 0xC1, INSERT = 0xC3, DELETE = 0xC4, UPDATE = 0xC5;
    static long transactions;

    readonly string dataDir;
    public string Database;
    string loginDatabase;
    SqliteConnection db;
    Out o;
    bool nocount, fmtonly;
    /// <summary>SET NOEXEC ON: the session's statements are taken and not run, up to SET NOEXEC OFF.</summary>
    bool noexec;
    int depth, trancount;
    byte[] transaction = new byte[8];
    long? scopeIdentity, identity;
    Dictionary<string, Var> vars = new(StringComparer.OrdinalIgnoreCase);
    public readonly List<string> Errors = new();

    public Session(string dataDir) { this.dataDir = dataDir; }

    public void Dispose()
    {
        Logins.TryRemove(this, out _);
        lock (Gate)
        {
            if (trancount > 0 && joined == null) try { Sql("ROLLBACK"); } catch (SqliteException) { }
            trancount = 0;
            db?.Dispose();
        }
    }

    /// <summary>Stops the statement that runs now (the client sent an attention).</summary>
    public void Interrupt()
    {
        var d = db;
        if (d?.Handle != null) SQLitePCL.raw.sqlite3_interrupt(d.Handle);
    }

    // ---- databases ----

    string FileOf(string name)
    {
        if (name.Equals("master", StringComparison.OrdinalIgnoreCase) || name.Equals("tempdb", StringComparison.OrdinalIgnoreCase))
            return Path.Combine(dataDir, name.ToLowerInvariant() + ".db");
        return Directory.EnumerateFiles(dataDir, "*.db").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase));
    }

    IEnumerable<string> DatabaseNames() =>
        new[] { "master", "tempdb" }.Concat(Directory.EnumerateFiles(dataDir, "*.db").Select(Path.GetFileNameWithoutExtension)
            .Where(n => n != "master" && n != "tempdb").OrderBy(n => n, StringComparer.OrdinalIgnoreCase));

    /// <summary>
    /// Each database's database_id and dbid is its place in the list master, tempdb, then the rest
    /// by name. Adding or dropping a database therefore renumbers the ones after it, where SQL
    /// Server keeps one id for a database's lifetime; model and msdb are not listed. crdate is one
    /// fixed value for every database, and state, recovery model and compatibility level are the
    /// same constants for all of them.
    /// </summary>
    public string DatabasesView() =>
        "( SELECT json_extract(value, '$[0]') COLLATE NOCASE AS name, key + 1 AS database_id, key + 1 AS dbid, '2024-01-01 00:00:00.000' AS crdate, "
        + "json_extract(value, '$[1]') AS create_date, 0 AS state, 'ONLINE' AS state_desc, 130 AS compatibility_level, "
        + "json_extract(value, '$[2]') AS collation_name, X'01' AS owner_sid, 'SIMPLE' AS recovery_model_desc FROM json_each('"
        + System.Text.Json.JsonSerializer.Serialize(DatabaseNames().Select(n => new[] { n,
            (FileOf(n) is { } f && File.Exists(f) ? File.GetCreationTime(f) : new DateTime(2024, 1, 1)).ToString(SqlType.DateFormat), CollationOf(n) }))
            .Replace("'", "''") + "') )";

    /// <summary>The collation of a database (ALTER DATABASE ... COLLATE), kept beside its file.</summary>
    public const string DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";

    string CollationFile(string name) => Path.Combine(dataDir, name + ".collation");

    string CollationOf(string name) => name != null && File.Exists(CollationFile(name)) ? File.ReadAllText(CollationFile(name)).Trim() : DefaultCollation;

    /// <summary>sys.fn_helpcollations(): the collations a database can take.</summary>
    public static string CollationsView() =>
        "( SELECT 'SQL_Latin1_General_CP1_CI_AS' AS name, 'Latin1-General, case-insensitive, accent-sensitive (SQL)' AS description "
        + "UNION ALL SELECT 'SQL_Latin1_General_CP1_CS_AS', 'Latin1-General, case-sensitive, accent-sensitive (SQL)' "
        + "UNION ALL SELECT 'Latin1_General_CI_AS', 'Latin1-General, case-insensitive, accent-sensitive' "
        + "UNION ALL SELECT 'Latin1_General_CS_AS', 'Latin1-General, case-sensitive, accent-sensitive' "
        + "UNION ALL SELECT 'Latin1_General_BIN', 'Latin1-General, binary sort' )";

    /// <summary>sys.filegroups of the database in use: the primary one.</summary>
    public static string FilegroupsView() => "( SELECT 'PRIMARY' AS name, 1 AS data_space_id, 'FG' AS type, 1 AS is_default, 0 AS is_read_only )";

    /// <summary>sys.database_files of the database in use: its SQLite file (data) and write-ahead log (log), in 8 KB pages.</summary>
    public string DatabaseFilesView()
    {
        var file = FileOf(Database);
        long Pages(string f) => File.Exists(f) ? (new FileInfo(f).Length + 8191) / 8192 : 0;
        string Row(int id, int type, string name, string path, int space) =>
            $"SELECT {id} AS file_id, {type} AS type, '{name.Replace("'", "''")}' AS name, '{path.Replace("'", "''")}' AS physical_name, {space} AS data_space_id, "
            + $"{Pages(path)} AS size, -1 AS max_size, 10 AS growth, 1 AS is_percent_growth, 0 AS is_media_read_only, 0 AS is_read_only, 0 AS state, "
            + "0 AS is_sparse, NULL AS drop_lsn";
        return "( " + Row(1, 0, Database, file, 1) + " UNION ALL " + Row(2, 1, Database + "_log", file + "-wal", 0) + " )";
    }

    /// <summary>
    /// sysprocesses, built from this, lists only sessions that logged in through the four-argument
    /// Login, so a session opened for --load never appears. Every row shows login sa and status
    /// runnable, whatever SQL Server would show.
    /// </summary>
    static readonly System.Collections.Concurrent.ConcurrentDictionary<Session, (string Host, string Program)> Logins = new();
    static int lastSpid = 50;

    /// <summary>The session's number (@@SPID), and the process id of the client that opened it.</summary>
    public int Spid, HostProcess;

    /// <summary>Ends the session's connection (KILL); set by the connection that serves it.</summary>
    public Action Kill;

    /// <summary>The sessions connected now, as sysprocesses lists them.</summary>
    public string ProcessesView() =>
        "( SELECT json_extract(value, '$[3]') AS spid, json_extract(value, '$[0]') AS hostname, json_extract(value, '$[1]') AS program_name, "
        + "json_extract(value, '$[2]') AS dbname, json_extract(value, '$[4]') AS dbid, json_extract(value, '$[5]') AS hostprocess, "
        + "'sa' AS loginame, 'runnable' AS status FROM json_each('"
        + System.Text.Json.JsonSerializer.Serialize(Logins.Select(l => new object[] { l.Value.Host, l.Value.Program, l.Key.Database, l.Key.Spid,
            DatabaseNames().ToList().FindIndex(x => x.Equals(l.Key.Database, StringComparison.OrdinalIgnoreCase)) + 1, l.Key.HostProcess }))
            .Replace("'", "''") + "') )";

    public void Login(string database, string host, string program, int hostProcess)
    {
        Spid = Interlocked.Increment(ref lastSpid);
        HostProcess = hostProcess;
        Logins[this] = (host, program);
        Login(database);
    }

    public void Login(string database)
    {
        loginDatabase = string.IsNullOrEmpty(database) ? "master" : database;
        Open(loginDatabase, 4060, $"Cannot open database \"{loginDatabase}\" requested by the login. The login failed.");
    }

    void Open(string name, int error, string message)
    {
        var file = FileOf(name) ?? throw new SqlError(error, message);
        db?.Dispose();
        Database = Path.GetFileNameWithoutExtension(file) is var n && n is "master" or "tempdb" ? n : Path.GetFileNameWithoutExtension(file);
        db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, DefaultTimeout = 30 }.ToString());
        db.Open();
        db.CreateFunction("scope_identity", () => (lender ?? this).scopeIdentity);
        db.CreateFunction("identity_value", () => identity);
        db.CreateFunction("trancount", () => trancount);
        db.CreateFunction("newid", () => Guid.NewGuid().ToString("D").ToUpperInvariant());
        db.CreateFunction("db_name", () => Database);
        db.CreateFunction("db_id", (string n) => DatabaseNames().ToList().FindIndex(x => x.Equals(n, StringComparison.OrdinalIgnoreCase)) is var i && i >= 0 ? i + 1 : (int?)null);
        db.CreateFunction("objname", (string n) => n == null ? null : TSql.Tokenize(n).LastOrDefault(t => t.IsName)?.Text);
        // user_name always gives dbo, and is_rolemember, is_member and is_srvrolemember give 1 for
        // any name, even a role that does not exist. SQL Server checks membership and gives NULL
        // for an unknown role. suser_sname below likewise always gives sa.
        db.CreateFunction("user_name", () => "dbo");
        db.CreateFunction("is_rolemember", (string r) => 1);
        db.CreateFunction("is_member", (string r) => 1);
        db.CreateFunction("is_srvrolemember", (string r) => 1);
        db.CreateFunction("db_id", () => DatabaseNames().ToList().FindIndex(x => x.Equals(Database, StringComparison.OrdinalIgnoreCase)) + 1);
        db.CreateFunction("host_name", () => Environment.MachineName);
        db.CreateFunction("host_id", () => Environment.ProcessId.ToString());
        db.CreateFunction("quotename", (string n) => n == null ? null : "[" + n.Replace("]", "]]") + "]");
        // T-SQL's LIKE: besides % and _, a [...] or [^...] set stands for one character in (or not in) it.
        db.CreateFunction("like", (object pattern, object value) => pattern == null || value == null ? (long?)null
            : LikeRegex(Convert.ToString(pattern, System.Globalization.CultureInfo.InvariantCulture)).IsMatch(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)) ? 1 : 0);
        db.CreateFunction("stuff", (string v, long start, long length, string with) =>
            v == null || start < 1 || start > v.Length ? null : v.Remove((int)start - 1, (int)Math.Min(length, v.Length - start + 1)).Insert((int)start - 1, with ?? ""));
        // Only the one-argument STR is defined, padding the rounded number to width 10. A call
        // with SQL Server's length or decimal arguments finds no such function here.
        db.CreateFunction("str", (object n) => n == null ? null : Math.Round(SqlType.ToDouble(n)).ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
        // The paths are read as XPath by XmlDocument, not as SQL Server's XQuery, so XQuery-only
        // syntax fails. value() takes the first node the path selects, where SQL Server demands a
        // path that yields a single node.
        db.CreateFunction("xml_value", (string xml, string path, string type) => xml == null ? null : XmlValue(Xml(xml, path)?.Value, SqlType.Parse(type)));
        db.CreateFunction("xml_query", (string xml, string path) => xml == null ? null : XmlAll(xml, path));
        db.CreateFunction("xml_nodes", (string xml, string path) => xml == null ? "[]" : System.Text.Json.JsonSerializer.Serialize(XmlNodes(xml, path)));
        db.CreateFunction("xml_exist", (string xml, string path) => xml == null ? (long?)null : Xml(xml, path) != null ? 1 : 0);
        db.CreateFunction("xml_modify", (object[] a) => a[0] is string xml ? XmlModify(xml, (string)a[1], a[2..]) : null);
        db.CreateFunction("col_length", (string t, string c) =>
        {
            using var cmd = Command("SELECT type FROM pragma_table_info(@__t) WHERE name = @__c COLLATE NOCASE");
            cmd.Parameters.AddWithValue("@__t", TSql.Tokenize(t ?? "").LastOrDefault(x => x.IsName)?.Text ?? "");
            cmd.Parameters.AddWithValue("@__c", c ?? "");
            return cmd.ExecuteScalar() is string type ? SqlType.Parse(type) is { } st ? st.Size : 4 : (int?)null;
        });
        db.CreateFunction("suser_sname", () => "sa");
        db.CreateFunction("suser_sname", (object sid) => "sa");
        db.CreateFunction("spid", () => Spid);
        db.CreateFunction("fulltextserviceproperty", (string p) => 0);
        // Only the Collation, Status and UserAccess properties have values here, and Status is
        // always ONLINE. Every other property gives NULL, though SQL Server answers many more,
        // such as Recovery and Updateability.
        db.CreateFunction("databasepropertyex", (string n, string p) => FileOf(n ?? "") == null ? null : p?.ToLowerInvariant() switch
        {
            "collation" => CollationOf(Path.GetFileNameWithoutExtension(FileOf(n))), "status" => "ONLINE", "useraccess" => "MULTI_USER", _ => (object)null,
        });
        db.CreateFunction("serverproperty", (string p) => p?.ToLowerInvariant() switch
        {
            "engineedition" => 3, "productversion" => "13.0.1601.5", "productlevel" => "RTM", "edition" => "Developer Edition (64-bit)",
            "servername" or "machinename" => Environment.MachineName, "collation" => DefaultCollation, "editionid" => -2117995310,
            "isfulltextinstalled" => 0, "errorlogfilename" => Path.Combine(dataDir, "ERRORLOG"),
            "instancedefaultdatapath" or "instancedefaultlogpath" => dataDir + Path.DirectorySeparatorChar, _ => (object)null,
        });
        db.CreateFunction("dateadd", (string part, object n, object d) => d == null ? null : (string)DateAdd(part, SqlType.ToDouble(n), SqlType.ToDateTime(d)).ToString(SqlType.DateFormat));
        db.CreateFunction("datediff", (string part, object a, object b) => a == null || b == null ? null : (long?)DateDiff(part, SqlType.ToDateTime(a), SqlType.ToDateTime(b)));
        db.CreateFunction("datepart", (string part, object d) => d == null ? null : (long?)DatePart(part, SqlType.ToDateTime(d)));
        db.CreateFunction("datename", (string part, object d) => d == null ? null : (string)(Part(part) switch
        {
            "month" => SqlType.ToDateTime(d).ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture),
            "weekday" => SqlType.ToDateTime(d).DayOfWeek.ToString(),
            _ => DatePart(part, SqlType.ToDateTime(d)).ToString(),
        }));
        db.CreateFunction("year", (object d) => d == null ? null : (long?)DatePart("year", SqlType.ToDateTime(d)));
        db.CreateFunction("month", (object d) => d == null ? null : (long?)DatePart("month", SqlType.ToDateTime(d)));
        db.CreateFunction("day", (object d) => d == null ? null : (long?)DatePart("day", SqlType.ToDateTime(d)));
        Sql(Catalog);
        db.CreateFunction("rowcount_big", () => rowcount);
        db.CreateFunction("fetch_status", () => fetchStatus);
        triggered.Clear();
        functions.Clear();
        tableFunctions.Clear();
        using (var cmd = Command("SELECT DISTINCT tbl FROM __triggers"))
        using (var r = cmd.ExecuteReader())
            while (r.Read()) triggered.Add(r.GetString(0));
        foreach (var table in triggered.ToList()) Capture(table);
        using (var cmd = Command("SELECT name FROM __functions"))
        using (var r = cmd.ExecuteReader())
            while (r.Read()) Register(r.GetString(0));
        // dbo.GenerateSyncGuid(), which the programs install at their start (a new sync GUID for each row inserted), for a
        // database that has not got it yet; one created later is registered over it under the same name.
        if (!functions.Contains("GenerateSyncGuid"))
            db.CreateFunction("GenerateSyncGuid", (object[] args) => Guid.NewGuid().ToString("D").ToUpperInvariant());
        // FORMAT takes no third (culture) argument here and always formats with the invariant
        // culture. SQL Server uses the given culture or the session language.
        db.CreateFunction("format", (object v, string f) => v switch
        {
            null => null,
            long l => l.ToString(f, System.Globalization.CultureInfo.InvariantCulture),
            double d => d.ToString(f, System.Globalization.CultureInfo.InvariantCulture),
            _ => SqlType.ToDateTime(v).ToString(f, System.Globalization.CultureInfo.InvariantCulture),
        });
    }

    /// <summary>The first node an XPath selects in an xml value; what SQL Server's xml methods read.</summary>
    static System.Xml.XPath.XPathNavigator Xml(string xml, string path)
    {
        var doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);
        path = path.Replace("data(.)", ".");
        // a relative path starts at the element, as for a node of nodes()
        var at = path.StartsWith('.') ? doc.DocumentElement.CreateNavigator() : doc.CreateNavigator();
        var it = at.Select(path);
        return it.MoveNext() ? it.Current : null;
    }

    static List<string> XmlNodes(string xml, string path)
    {
        var doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);
        return doc.CreateNavigator().Select(path).Cast<System.Xml.XPath.XPathNavigator>().Select(n => n.OuterXml).ToList();
    }

    /// <summary>The variables that an xml modify names (sql:variable("@v")), each once, in order.</summary>
    public static List<string> XmlVariables(string dml) => Regex.Matches(dml, @"sql:variable\(""(@\w+)""\)").Select(m => m.Groups[1].Value).Distinct().ToList();

    /// <summary>
    /// xml.modify: "delete path", "replace value of path with (sql:variable("@v") | "text")" and "insert &lt;xml/&gt; into path"
    /// (as the last child; {sql:variable("@v")} inside it is the variable's text); values are those of XmlVariables(dml).
    /// </summary>
    static string XmlModify(string xml, string dml, object[] values)
    {
        // Forms of XML DML other than these three, such as insert ... as first, before or after,
        // are refused with error 40000, where SQL Server accepts them.
        var names = XmlVariables(dml);
        string Text(string expr)
        {
            var v = Regex.Match(expr, @"^\{?sql:variable\(""(@\w+)""\)\}?$");
            return v.Success ? SqlType.ToText(values[names.IndexOf(v.Groups[1].Value)]) ?? "" : expr.Trim('"', '\'');
        }
        var doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);
        Match m;
        var options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        if ((m = Regex.Match(dml, @"^\s*delete\s+(.+?)\s*$", options)).Success)
            foreach (System.Xml.XmlNode n in doc.SelectNodes(m.Groups[1].Value))
                if (n is System.Xml.XmlAttribute a) a.OwnerElement.Attributes.Remove(a); else n.ParentNode.RemoveChild(n);
        else if ((m = Regex.Match(dml, @"^\s*replace\s+value\s+of\s+(.+?)\s+with\s+(.+?)\s*$", options)).Success)
        {
            var n = doc.SelectSingleNode(m.Groups[1].Value);
            if (n is System.Xml.XmlElement e) e.InnerText = Text(m.Groups[2].Value);
            else if (n != null) n.Value = Text(m.Groups[2].Value);
        }
        else if ((m = Regex.Match(dml, @"^\s*insert\s+(<.+>)\s+into\s+(.+?)\s*$", options)).Success)
        {
            var fragment = doc.CreateDocumentFragment();
            fragment.InnerXml = Regex.Replace(m.Groups[1].Value, @"\{sql:variable\(""@\w+""\)\}", x => System.Security.SecurityElement.Escape(Text(x.Value)));
            doc.SelectSingleNode(m.Groups[2].Value)?.AppendChild(fragment);
        }
        else throw new SqlError(40000, $"The xml modify '{dml}' is not supported by the stand-in.");
        return doc.OuterXml;
    }

    /// <summary>
    /// Text that does not parse as the requested number or GUID gives NULL here, where SQL Server's
    /// value() raises a conversion error. For bit, any text other than exactly 1 or true gives 0.
    /// </summary>
    static object XmlValue(string v, SqlType type) => v == null ? null : type?.Tds switch
    {
        SqlType.BITN => v.Trim() is "1" or "true" ? 1L : 0L,
        SqlType.INTN => long.TryParse(v, out var l) ? l : null,
        SqlType.FLTN or SqlType.DECIMALN or SqlType.MONEYN =>
            double.TryParse(v, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : null,
        SqlType.GUID => Guid.TryParse(v, out var g) ? SqlType.ToSqlite(g) : null,
        _ => v,
    };

    static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Regex> likes = new();

    /// <summary>
    /// The pattern always ignores case, whatever the collation of the column or database, so LIKE
    /// stays case-insensitive even on a column made with a _CS collation. SQL Server's LIKE follows
    /// that collation.
    /// </summary>
    static Regex LikeRegex(string pattern) => likes.GetOrAdd(pattern, p => new Regex("^" + Regex.Replace(p, @"\[(\^?)([^\]]+)\]|%|_|[^%_\[]+|\[", m =>
        m.Value == "%" ? ".*" : m.Value == "_" ? "." : m.Groups[2].Success ? "[" + m.Groups[1].Value + m.Groups[2].Value.Replace(@"\", @"\\").Replace("[", @"\[") + "]" : Regex.Escape(m.Value)) + "$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant));

    static string XmlAll(string xml, string path)
    {
        var doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);
        var r = new System.Text.StringBuilder();
        foreach (System.Xml.XPath.XPathNavigator n in doc.CreateNavigator().Select(path))
            r.Append(n.NodeType == System.Xml.XPath.XPathNodeType.Element ? n.OuterXml : System.Security.SecurityElement.Escape(n.Value));
        return r.ToString();
    }

    static string Part(string p) => p.ToLowerInvariant() switch
    {
        "yy" or "yyyy" => "year", "qq" or "q" => "quarter", "mm" or "m" => "month", "dy" or "y" => "dayofyear", "dd" or "d" => "day",
        "wk" or "ww" => "week", "dw" or "w" => "weekday", "hh" => "hour", "mi" or "n" => "minute", "ss" or "s" => "second", "ms" => "millisecond",
        var x => x,
    };

    static DateTime DateAdd(string part, double n, DateTime d) => Part(part) switch
    {
        "year" => d.AddYears((int)n), "quarter" => d.AddMonths(3 * (int)n), "month" => d.AddMonths((int)n),
        "week" => d.AddDays(7 * (int)n), "hour" => d.AddHours((int)n), "minute" => d.AddMinutes((int)n),
        "second" => d.AddSeconds((int)n), "millisecond" => d.AddMilliseconds((int)n), _ => d.AddDays((int)n),
    };

    /// <summary>DATEDIFF counts the boundaries of the part crossed between the two dates.</summary>
    static long DateDiff(string part, DateTime a, DateTime b)
    {
        long Ticks(long unit) => b.Ticks / unit - a.Ticks / unit;
        return Part(part) switch
        {
            "year" => b.Year - a.Year,
            "quarter" => (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3),
            "month" => (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month),
            "week" => (b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).Days / 7,
            "hour" => Ticks(TimeSpan.TicksPerHour),
            "minute" => Ticks(TimeSpan.TicksPerMinute),
            "second" => Ticks(TimeSpan.TicksPerSecond),
            "millisecond" => Ticks(TimeSpan.TicksPerMillisecond),
            _ => Ticks(TimeSpan.TicksPerDay),
        };
    }

    static long DatePart(string part, DateTime d) => Part(part) switch
    {
        "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear,
        "week" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1, "weekday" => (int)d.DayOfWeek + 1,
        "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, "millisecond" => d.Millisecond, _ => d.Day,
    };

    const string Hidden = "m.name NOT LIKE 'sqlite!_%' ESCAPE '!' AND m.name NOT IN ('__procs', '__triggers', '__functions', '__objects', '__rowversion') AND m.name NOT LIKE '!_!_rv!_%' ESCAPE '!'";
    const string Catalog = @"
PRAGMA journal_mode=WAL;
CREATE TABLE IF NOT EXISTS __procs (name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT);
CREATE TABLE IF NOT EXISTS __triggers (name TEXT PRIMARY KEY COLLATE NOCASE, tbl TEXT COLLATE NOCASE, events TEXT, body TEXT);
CREATE TABLE IF NOT EXISTS __functions (name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT);
CREATE TABLE IF NOT EXISTS __objects (name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT, parent TEXT COLLATE NOCASE, created DATETIME);
CREATE TEMP VIEW IF NOT EXISTS sys_objects AS
  SELECT m.name COLLATE NOCASE AS name, m.rowid AS object_id, 1 AS schema_id, 0 AS parent_object_id,
    CASE m.type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS type,
    CASE m.type WHEN 'table' THEN 'USER_TABLE' WHEN 'view' THEN 'VIEW' ELSE 'SQL_TRIGGER' END AS type_desc, 0 AS is_ms_shipped, o.created AS create_date,
    m.rowid AS id, CASE m.type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS xtype, o.created AS crdate
  FROM main.sqlite_master m LEFT JOIN main.__objects o ON o.name = m.name WHERE m.type IN ('table', 'view', 'trigger') AND " + Hidden + @"
  UNION ALL SELECT p.name, 1000000 + p.rowid, 1, 0, 'P', 'SQL_STORED_PROCEDURE', 0, o.created, 1000000 + p.rowid, 'P', o.created
    FROM main.__procs p LEFT JOIN main.__objects o ON o.name = p.name
  UNION ALL SELECT r.name, 2000000 + r.rowid, 1, ifnull((SELECT rowid FROM main.sqlite_master WHERE name = r.tbl AND type IN ('table', 'view')), 0),
    'TR', 'SQL_TRIGGER', 0, o.created, 2000000 + r.rowid, 'TR', o.created FROM main.__triggers r LEFT JOIN main.__objects o ON o.name = r.name
  UNION ALL SELECT f.name, 3000000 + f.rowid, 1, 0, 'FN', 'SQL_SCALAR_FUNCTION', 0, o.created, 3000000 + f.rowid, 'FN', o.created
    FROM main.__functions f LEFT JOIN main.__objects o ON o.name = f.name
  UNION ALL SELECT name, -rowid, 1, 0, 'U', 'USER_TABLE', 0, NULL, -rowid, 'U', NULL FROM temp.sqlite_master WHERE type = 'table' AND name LIKE '#%'
  UNION ALL SELECT o.name, 4000000 + o.rowid, 1, m.rowid, o.type, CASE o.type WHEN 'PK' THEN 'PRIMARY_KEY_CONSTRAINT' WHEN 'UQ' THEN 'UNIQUE_CONSTRAINT'
    WHEN 'F' THEN 'FOREIGN_KEY_CONSTRAINT' WHEN 'C' THEN 'CHECK_CONSTRAINT' ELSE 'DEFAULT_CONSTRAINT' END, 0, o.created, 4000000 + o.rowid, o.type, o.created
    FROM main.__objects o JOIN main.sqlite_master m ON m.name = o.parent AND m.type = 'table';
CREATE TEMP VIEW IF NOT EXISTS sys_tables AS SELECT * FROM sys_objects WHERE type = 'U';
CREATE TEMP VIEW IF NOT EXISTS sys_sql_modules AS
  SELECT 2000000 + r.rowid AS object_id, r.body AS definition FROM main.__triggers r
  UNION ALL SELECT m.rowid, m.sql FROM main.sqlite_master m WHERE m.type = 'view' AND " + Hidden + @";
CREATE TEMP VIEW IF NOT EXISTS sys_views AS SELECT * FROM sys_objects WHERE type = 'V';
CREATE TEMP VIEW IF NOT EXISTS sys_procedures AS SELECT * FROM sys_objects WHERE type = 'P';
CREATE TEMP VIEW IF NOT EXISTS sys_columns AS
  SELECT m.rowid AS object_id, p.name COLLATE NOCASE AS name, p.cid + 1 AS column_id, 1 - p.""notnull"" AS is_nullable,
    p.pk AND p.type = 'INTEGER' AS is_identity
  FROM main.sqlite_master m JOIN pragma_table_info(m.name, 'main') p WHERE m.type IN ('table', 'view') AND " + Hidden + @";
CREATE TEMP VIEW IF NOT EXISTS sys_indexes AS
  SELECT m.name COLLATE NOCASE AS name, t.rowid AS object_id, m.rowid AS index_id, 0 AS is_primary_key
  FROM main.sqlite_master m JOIN main.sqlite_master t ON t.name = m.tbl_name AND t.type = 'table' WHERE m.type = 'index' AND " + Hidden + @";
CREATE TEMP VIEW IF NOT EXISTS information_schema_tables AS
  SELECT db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name COLLATE NOCASE AS TABLE_NAME,
    CASE m.type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE
  FROM main.sqlite_master m WHERE m.type IN ('table', 'view') AND " + Hidden + @";
CREATE TEMP VIEW IF NOT EXISTS information_schema_columns AS
  SELECT db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name COLLATE NOCASE AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME,
    p.cid + 1 AS ORDINAL_POSITION, p.dflt_value AS COLUMN_DEFAULT, CASE WHEN p.""notnull"" OR p.pk THEN 'NO' ELSE 'YES' END AS IS_NULLABLE,
    CASE WHEN p.type = 'INTEGER' THEN 'int' WHEN instr(p.type, '(') THEN lower(trim(substr(p.type, 1, instr(p.type, '(') - 1))) ELSE lower(p.type) END AS DATA_TYPE,
    CASE WHEN p.type LIKE '%char%' OR p.type LIKE '%binary%' THEN CAST(substr(p.type, instr(p.type, '(') + 1) AS INTEGER) END AS CHARACTER_MAXIMUM_LENGTH
  FROM main.sqlite_master m JOIN pragma_table_info(m.name, 'main') p WHERE m.type IN ('table', 'view') AND " + Hidden + @";
CREATE TEMP VIEW IF NOT EXISTS information_schema_routines AS
  SELECT db_name() AS ROUTINE_CATALOG, 'dbo' AS ROUTINE_SCHEMA, name AS ROUTINE_NAME, 'PROCEDURE' AS ROUTINE_TYPE FROM main.__procs;
CREATE TEMP VIEW IF NOT EXISTS information_schema_table_constraints AS
  SELECT db_name() AS CONSTRAINT_CATALOG, 'dbo' AS CONSTRAINT_SCHEMA, ifnull(o.name, 'PK_' || m.name) COLLATE NOCASE AS CONSTRAINT_NAME,
    db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name COLLATE NOCASE AS TABLE_NAME, 'PRIMARY KEY' AS CONSTRAINT_TYPE
  FROM main.sqlite_master m LEFT JOIN main.__objects o ON o.parent = m.name AND o.type = 'PK'
  WHERE m.type = 'table' AND EXISTS (SELECT 1 FROM pragma_table_info(m.name, 'main') WHERE pk > 0) AND " + Hidden + @";
CREATE TEMP VIEW IF NOT EXISTS information_schema_key_column_usage AS
  SELECT c.CONSTRAINT_CATALOG, c.CONSTRAINT_SCHEMA, c.CONSTRAINT_NAME, c.TABLE_CATALOG, c.TABLE_SCHEMA, c.TABLE_NAME,
    p.name COLLATE NOCASE AS COLUMN_NAME, p.pk AS ORDINAL_POSITION
  FROM information_schema_table_constraints c JOIN pragma_table_info(c.TABLE_NAME, 'main') p WHERE p.pk > 0;";

    void Use(string name)
    {
        var old = Database;
        Open(name, 911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
        o.EnvChange(1, Database, old);
        o.Error(5701, $"Changed database context to '{Database}'.", 0, "", info: true);
    }

    /// <summary>
    /// Only the transaction, variables, NOCOUNT and #tables are reset. SET FMTONLY and NOEXEC, open
    /// cursors and application locks all outlive the reset, where SQL Server's sp_reset_connection
    /// restores SET options and closes cursors.
    /// </summary>
    public void Reset(Out output, bool keepTransaction = false)
    {
        o = output;
        if (trancount > 0 && !keepTransaction) Rollback(o);
        nocount = false;
        vars.Clear();
        identity = null;
        // As sp_reset_connection does, a connection taken again from the pool starts without its last user's #tables.
        var tempTables = new List<string>();
        using (var command = db.CreateCommand())
        {
            command.CommandText = "SELECT name FROM temp.sqlite_master WHERE type = 'table' AND name LIKE '#%'";
            using var reader = command.ExecuteReader();
            while (reader.Read()) tempTables.Add(reader.GetString(0));
        }
        foreach (var table in tempTables) Sql($"DROP TABLE IF EXISTS temp.\"{table}\"");
        if (!Database.Equals(loginDatabase, StringComparison.OrdinalIgnoreCase)) Use(loginDatabase);
        o.EnvChange(18, Array.Empty<byte>(), Array.Empty<byte>());
    }

    // ---- requests ----

    public void Batch(string sql, Out output)
    {
        o = output;
        depth = 0;
        scopeIdentity = null;
        borrowed = joined;
        Guarded(() => Run(sql));
        DropTableVariables();
        o.Done(Out.DONE, 0, 0, 0);
    }

    public void Rpc(string name, List<Param> ps, Out output, bool last)
    {
        o = output;
        borrowed = joined;
        int status = 0;
        var outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        bool ok = Guarded(() =>
        {
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                ExecuteSql(SqlType.ToText(ps[0].Value), ps.Count > 1 ? ps[1].Value as string : null, ps.Skip(2).ToList(), outputs);
            else if (name.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase)) Reset(o);
            else status = Call(name, ps, outputs);
        });
        DropTableVariables();
        o.ReturnStatus(status);
        for (int i = 0; i < ps.Count; i++)
            if (ps[i].Output && outputs.TryGetValue(ps[i].Name, out var v))
                o.ReturnValue((ushort)i, ps[i].Name, ps[i].Type.Fit(new[] { v }), v);
        o.Done(Out.DONEPROC, (ushort)((last ? 0 : 1) | (ok ? 0 : 2)), 0, 0);
    }

    /// <summary>
    /// Any error ends the rest of the request, because the whole batch or call runs inside this one
    /// try. In SQL Server many errors, such as a duplicate key or a NOT NULL violation, end only
    /// their own statement, and the batch goes on with the next one.
    /// </summary>
    bool Guarded(Action a)
    {
        try
        {
            a();
            return true;
        }
        catch (ReturnSignal) { return true; }
        catch (SqlError e) { Error(e); }
        catch (SqliteException e) { Error(Map(e)); }
        catch (Exception e) when (e is not LoopSignal)
        {
            Error(new SqlError(8114, e.Message)); // a value that does not convert, or T-SQL that the stand-in does not follow
        }
        return false;
    }

    void Error(SqlError e)
    {
        Errors.Add($"Msg {e.Number}: {e.Message}");
        o.Error(e.Number, e.Message, e.Class, "");
        o.Done(depth > 0 ? Out.DONEINPROC : Out.DONE, 3, 0, 0);
    }

    static SqlError Map(SqliteException e)
    {
        var m = Regex.Match(e.Message, @"'(.*)'\.?$", RegexOptions.Singleline);
        var text = m.Success ? m.Groups[1].Value : e.Message;
        Match x;
        if ((x = Regex.Match(text, "^no such table: (.*)")).Success) return new SqlError(208, $"Invalid object name '{x.Groups[1].Value}'.");
        if ((x = Regex.Match(text, "^no such column: (.*)")).Success) return new SqlError(207, $"Invalid column name '{x.Groups[1].Value.Split('.')[^1]}'."); // a qualified column by its own name, as SQL Server gives it
        // Every UNIQUE failure, whether of a primary key, a UNIQUE constraint or a unique index,
        // becomes 2627 with SQLite's own text appended. SQL Server gives 2601 for a unique index
        // and names the constraint and the duplicate key value.
        if ((x = Regex.Match(text, "^UNIQUE constraint failed: ([^.]*)")).Success)
            return new SqlError(2627, $"Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key in object 'dbo.{x.Groups[1].Value}'. ({text})");
        if ((x = Regex.Match(text, @"^NOT NULL constraint failed: ([^.]*)\.(.*)")).Success)
            return new SqlError(515, $"Cannot insert the value NULL into column '{x.Groups[2].Value}', table '{x.Groups[1].Value}'; column does not allow nulls.");
        if (text.StartsWith("FOREIGN KEY constraint failed")) return new SqlError(547, "The statement conflicted with a FOREIGN KEY constraint.");
        if ((x = Regex.Match(text, "^(?:table|index|view) \"?([^\" ]*)\"? already exists")).Success)
            return new SqlError(2714, $"There is already an object named '{x.Groups[1].Value}' in the database.");
        if ((x = Regex.Match(text, "^near \"(.*)\": syntax error")).Success) return new SqlError(102, $"Incorrect syntax near '{x.Groups[1].Value}'.");
        return new SqlError(50000, text);
    }

    void Run(string sql)
    {
        foreach (var node in TSql.Parse(TSql.Tokenize(sql))) Exec(node);
    }

    void Exec(Node n)
    {
        if (noexec && !(n is Simple { T: [var set, var option, ..] } && set.Is("SET") && option.Is("NOEXEC"))) return;
        switch (n)
        {
            case Simple s: Statement(s.T); break;
            case Block b: foreach (var x in b.Body) Exec(x); break;
            case WhileNode w:
                while (Truth(w.Cond))
                {
                    try { Exec(w.Body); }
                    catch (LoopSignal l) when (l.Break) { break; }
                    catch (LoopSignal) { }
                }
                break;
            case IfNode i:
                if (Truth(i.Cond)) Exec(i.Then);
                else if (i.Else != null) Exec(i.Else);
                break;
        }
    }

    /// <summary>sp_executesql: the statement runs in a scope of its own with the parameters as variables.</summary>
    void ExecuteSql(string sql, string declared, List<Param> values, Dictionary<string, object> outputs)
    {
        var saved = (vars, nocount, scopeIdentity, depth);
        vars = new(StringComparer.OrdinalIgnoreCase);
        scopeIdentity = null;
        depth++;
        try
        {
            if (declared != null)
                foreach (var d in Params(TSql.Tokenize(declared)))
                    vars[d.Name] = new Var { Type = d.Type };
            for (int i = 0; i < values.Count; i++)
            {
                var name = string.IsNullOrEmpty(values[i].Name) ? vars.Keys.ElementAtOrDefault(i) : values[i].Name;
                if (name == null) throw new SqlError(8144, "Procedure or function sp_executesql has too many arguments specified.");
                vars[name] = new Var { Value = SqlType.ToSqlite(values[i].Value), Type = vars.TryGetValue(name, out var d) && d.Type != null ? d.Type : values[i].Type };
            }
            try { Run(sql); } catch (ReturnSignal) { }
            foreach (var p in values.Where(p => p.Output)) outputs[p.Name] = vars[p.Name].Value;
        }
        finally { (vars, nocount, scopeIdentity, depth) = saved; }
    }

    // ---- statements ----

    /// <summary>The statement that runs now, whose tables tell the types of its columns.</summary>
    public List<Tok> Current = new();

    /// <summary>Held while a request runs on the session's connection, which another session may borrow (below).</summary>
    public readonly object Gate = new();

    /// <summary>The session whose connection this request's writes borrowed (Statement): the rest of the request runs there too.</summary>
    Session borrowed;
    Session lender;

    /// <summary>The session whose open transaction this session's transaction joined (Begin): its requests run there.</summary>
    Session joined;

    Session Holder() => Logins.Keys.FirstOrDefault(s => s != this && s.trancount > 0 && s.joined == null && s.Database.Equals(Database, StringComparison.OrdinalIgnoreCase));

    void Statement(List<Tok> t)
    {
        // SQLite admits one writer a file: a write of a session with no transaction that still meets another's open transaction after 2 s runs on that one's connection (its rows go with its commit or rollback).
        var holder = borrowed ?? (trancount == 0 && (t[0].Is("INSERT") || t[0].Is("UPDATE") || t[0].Is("DELETE") || t[0].Is("MERGE"))
            && !t.Any(x => x.Text.StartsWith('#') || IsTableVariable(x.Text)) ? Holder() : null);
        // In SQL Server such a write would wait on the other transaction's locks until it ends or
        // the command times out, and then commit on its own. Here it waits at most 2 s and then
        // shares the other transaction's outcome.
        for (var waited = 0; holder != null && borrowed == null && waited < 2000; waited += 50) { Thread.Sleep(50); holder = Holder(); }
        if (holder != null)
            lock (holder.Gate) // the holder runs no request meanwhile (TdsConnection.Handle)
                if (holder.trancount > 0)
                {
                    var own = db;
                    borrowed = holder;
                    db = holder.db;
                    holder.lender = this;
                    try { RunStatement(t); }
                    finally { db = own; holder.lender = null; }
                    return;
                }
        RunStatement(t);
    }

    void RunStatement(List<Tok> t)
    {
        // A query in parentheses, as SQL Server takes it: "(SELECT ...)".
        while (t.Count > 2 && t[0].IsOp("(") && t[1].Is("SELECT") && TSql.Close(t, 0) == t.Count - 1)
            t = t.GetRange(1, t.Count - 2);
        Current = t;
        var w = t[0].Kind == K.Word ? t[0].Text.ToUpperInvariant() : "";
        switch (w)
        {
            case "SELECT" when t.Count > 2 && t[1].Kind == K.Var && !t[1].Text.StartsWith("@@") && t[2].IsOp("="):
                AssignSelect(t);
                break;
            case "SET": Set(t); break;
            case "DECLARE" when t.Count > 3 && t[1].Kind == K.Var && (t[2].Is("TABLE") || (t[2].Is("AS") && t[3].Is("TABLE"))):
            {
                // a table variable is a temporary table named after it, dropped at the end of the request
                tableVariables.Add(t[1].Text.ToLowerInvariant());
                // The table variable is a SQLite temporary table, so rows written to it inside a
                // transaction that this connection rolls back are undone as well. In SQL Server a
                // ROLLBACK leaves a table variable's rows in place.
                CreateTable(new[] { new Tok(K.Word, "CREATE"), new Tok(K.Word, "TABLE"), new Tok(K.Quoted, t[1].Text.ToLowerInvariant()) }.Concat(t.Skip(t[2].Is("AS") ? 4 : 3)).ToList(), 2);
                break;
            }
            case "DECLARE" when t.Count > 3 && t[1].Kind != K.Var && t.Any(x => x.Is("CURSOR")):
            {
                // DECLARE c CURSOR [options] FOR SELECT ...: the rows are read at OPEN
                var select = t.Skip(t.FindIndex(x => x.Is("FOR")) + 1).ToList();
                if (select[0].IsOp("(") && TSql.Close(select, 0) == select.Count - 1) select = select.GetRange(1, select.Count - 2);
                // The cursor options between CURSOR and FOR are not read. Every cursor is a
                // snapshot of the rows read at OPEN and moves forward only, even one declared
                // DYNAMIC, KEYSET or SCROLL.
                cursors[t[1].Text] = (select, null, 0);
                break;
            }
            case "OPEN":
            {
                if (!cursors.TryGetValue(t[^1].Text, out var c)) throw new SqlError(16916, $"A cursor with the name '{t[^1].Text}' does not exist.");
                var rows = new List<object[]>();
                using (var cmd = Command(TSql.Emit(TSql.Rewrite(c.Select, this))))
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        r.GetValues(row);
                        rows.Add(row);
                    }
                cursors[t[^1].Text] = (c.Select, rows, 0);
                break;
            }
            case "FETCH":
            {
                // FETCH always takes the next row: a direction such as PRIOR, FIRST, LAST,
                // ABSOLUTE or RELATIVE is passed over, and only the name before INTO counts. SQL
                // Server moves a scrollable cursor as the direction says.
                int into = t.FindIndex(x => x.Is("INTO"));
                var name = t[(into < 0 ? t.Count : into) - 1].Text;
                if (!cursors.TryGetValue(name, out var c) || c.Rows == null) throw new SqlError(16917, $"Cursor '{name}' is not open.");
                fetchStatus = c.At < c.Rows.Count ? 0 : -1;
                if (fetchStatus == 0 && into > 0)
                    foreach (var (target, i) in TSql.Split(t, into + 1, t.Count).Select((x, i) => (x[0].Text, i)))
                        if (vars.TryGetValue(target, out var v)) v.Value = c.Rows[c.At][i];
                cursors[name] = (c.Select, c.Rows, c.At + 1);
                break;
            }
            case "CLOSE": case "DEALLOCATE":
                if (cursors.TryGetValue(t[^1].Text, out var closing))
                    if (w == "CLOSE") cursors[t[^1].Text] = (closing.Select, null, 0); else cursors.Remove(t[^1].Text);
                break;
            case "DECLARE": Declare(t); break;
            case "BREAK": case "CONTINUE": throw new LoopSignal { Break = w == "BREAK" };
            case "SELECT" when TSql.ListEnd(t, 1) is var e && e < t.Count && t[e].Is("INTO"):
            {
                // SELECT ... INTO table FROM ... makes the table
                var name = TSql.Rewrite(t.GetRange(e + 1, 1), this)[0];
                var select = TSql.Rewrite(t.Take(e).Concat(t.Skip(e + 2)).ToList(), this);
                var temp = name.Text.StartsWith('#') || name.Text.StartsWith('@') ? "TEMP " : "";
                // SELECT * INTO from one table keeps the table's column types, as SQL Server does (CREATE TABLE AS
                // would keep only their SQLite affinity).
                var columns = new List<string>();
                if (select.Count > 3 && select[1].IsOp("*") && select[2].Is("FROM") && select[3].IsName && (select.Count == 4 || select[4].Is("WHERE")))
                {
                    using var cmd = Command("SELECT name, type FROM pragma_table_info(@__t)");
                    cmd.Parameters.AddWithValue("@__t", select[3].Text);
                    using var r = cmd.ExecuteReader();
                    while (r.Read()) columns.Add($"\"{r.GetString(0).Replace("\"", "\"\"")}\" {r.GetString(1)}");
                }
                if (columns.Count > 0)
                {
                    Sql($"CREATE {temp}TABLE {name} ({string.Join(", ", columns)})");
                    Sql($"INSERT INTO {name} {TSql.Emit(select)}");
                }
                else Sql($"CREATE {temp}TABLE {name} AS {TSql.Emit(select)}");
                using (var cmd = Command("SELECT changes()")) Done((ushort)(nocount ? 0 : 0x10), SELECT, (long)cmd.ExecuteScalar());
                break;
            }
            case "USE": Use(t[1].Text); break;
            case "KILL":
            {
                var spid = SqlType.ToLong(Scalar(t.Skip(1).ToList()));
                if (spid == Spid) throw new SqlError(6104, "Cannot use KILL to kill your own process.");
                var target = Logins.Keys.FirstOrDefault(x => x.Spid == spid) ?? throw new SqlError(6106, $"Process ID {spid} is not an active process ID.");
                target.Kill?.Invoke();
                break;
            }
            case "DBCC": Dbcc(t); break;
            case "BACKUP": case "RESTORE": BackupOrRestore(t); break;
            case "BEGIN": Begin(o); break;
            case "COMMIT": Commit(o); break;
            // ROLLBACK ends the whole transaction even when it names a savepoint, and SAVE on the
            // next line sets none. In SQL Server, rolling back to a savepoint keeps the
            // transaction open.
            case "ROLLBACK": Rollback(o); break;
            // PRINT sends nothing here, where SQL Server returns its text to the client as an
            // informational message.
            case "SAVE": case "PRINT": case "GO": case "DISABLE": case "ENABLE": break; // DISABLE/ENABLE TRIGGER are taken and ignored
            case "CREATE": case "ALTER": case "DROP": Ddl(t); break;
            case "EXEC": case "EXECUTE": ExecStatement(t); break;
            case "TRUNCATE":
                // TRUNCATE TABLE runs as DELETE FROM, so DELETE triggers fire and the identity
                // counter in sqlite_sequence is kept. In SQL Server, TRUNCATE fires no DELETE
                // trigger and restarts the identity at its seed.
                Query(TSql.Tokenize("DELETE FROM " + TSql.Emit(t.Skip(2))));
                break;
            case "RETURN":
                throw new ReturnSignal { Value = t.Count > 1 ? Scalar(t.Skip(1).ToList()) : null };
            case "RAISERROR": case "THROW":
            {
                // RAISERROR's message is its first argument as it stands. %s and %d are not filled
                // from later arguments, a message number is sent as its digits rather than looked
                // up in sys.messages, and the error number is always 50000. The state argument of
                // RAISERROR and THROW is ignored.
                var a = t.Count > 1 && t[1].IsOp("(") ? TSql.Split(t, 2, TSql.Close(t, 1)) : TSql.Split(t, 1, t.Count);
                if (w == "THROW" && a.Count == 0) throw new SqlError(50000, "THROW without arguments is not supported by the stand-in.");
                var msg = SqlType.ToText(Scalar(w == "THROW" ? a[1] : a[0]));
                int severity = w == "THROW" ? 16 : (int)SqlType.ToLong(Scalar(a[1]));
                if (severity <= 10) { o.Error(50000, msg, (byte)severity, "", info: true); break; }
                throw new SqlError(w == "THROW" ? (int)SqlType.ToLong(Scalar(a[0])) : 50000, msg, (byte)severity);
            }
            case "INSERT" when t.FindIndex(x => x.Is("OUTPUT")) is var outAt && outAt > 0:
            {
                // INSERT ... OUTPUT INSERTED.col, ... [INTO target] SELECT|VALUES ...: SQLite's RETURNING gives the rows,
                // sent as a result set or put into the target table (variable).
                int end = outAt + 1;
                while (end < t.Count && !t[end].Is("INTO") && !t[end].Is("SELECT") && !t[end].Is("VALUES") && !t[end].Is("DEFAULT")) end++;
                var returning = TSql.Split(t, outAt + 1, end).Select(c => c.Last(x => x.IsName).ToString()).ToList();
                Tok target = null;
                int rest = end;
                if (end < t.Count && t[end].Is("INTO"))
                {
                    target = TSql.Rewrite(t.GetRange(end + 1, 1), this)[0];
                    rest = end + 2;
                    if (rest < t.Count && t[rest].IsOp("(")) rest = TSql.Close(t, rest) + 1;
                }
                var insert = t.Take(outAt).Concat(t.Skip(rest)).ToList();
                using var cmd = Command(TSql.Emit(TSql.Rewrite(insert, this)) + " RETURNING " + string.Join(", ", returning));
                long count;
                if (target == null)
                {
                    using var r = cmd.ExecuteReader();
                    count = Result(r, null);
                }
                else
                {
                    var rows = new List<object[]>();
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            var row = new object[r.FieldCount];
                            r.GetValues(row);
                            rows.Add(row);
                        }
                    foreach (var row in rows)
                    {
                        using var into = Command($"INSERT INTO {target} VALUES ({string.Join(", ", row.Select((_, i) => "@__" + i))})");
                        for (int i = 0; i < row.Length; i++) into.Parameters.AddWithValue("@__" + i, row[i]);
                        into.ExecuteNonQuery();
                    }
                    count = rows.Count;
                }
                // This path skips what Query does after an INSERT: no T-SQL trigger fires here,
                // and SCOPE_IDENTITY and @@IDENTITY stay as they were. In SQL Server an INSERT
                // with OUTPUT fires its AFTER triggers and sets both.
                Done((ushort)(nocount ? 0 : 0x10), INSERT, count);
                break;
            }
            case "INSERT" when t.Count > 1 && t[1].Is("BULK"):
            {
                // SqlBulkCopy: "insert bulk table (columns)"; the rows follow in a bulk load request.
                int open = t.FindIndex(x => x.IsOp("("));
                bulkTable = TSql.Emit(TSql.Rewrite(t.GetRange(2, open - 2), this));
                bulkColumns = TSql.Split(t, open + 1, TSql.Close(t, open)).Select(c => c[0].ToString()).ToList();
                // Without KEEP_NULLS a null takes the column's default, where it has one.
                bulkKeepNulls = t.Skip(TSql.Close(t, open)).Any(x => x.Is("KEEP_NULLS"));
                Done(0, 0, 0);
                break;
            }
            default:
                if (fmtonly && w != "SELECT") break;
                Query(t);
                break;
        }
    }

    /// <summary>DBCC DBREINDEX ('table') rebuilds the table's indexes; DBCC CHECKIDENT (table, RESEED, n) sets its next identity
    /// after n. Other DBCC commands change nothing here.</summary>
    void Dbcc(List<Tok> t)
    {
        if (t.Count < 4 || !t[2].IsOp("(")) return;
        var args = TSql.Split(t, 3, TSql.Close(t, 2));
        string Table(List<Tok> a) => a.Count == 1 && a[0].IsName ? a[0].Text : TSql.Tokenize(SqlType.ToText(Scalar(a)) ?? "").LastOrDefault(x => x.IsName)?.Text;
        if (t[1].Is("DBREINDEX"))
        {
            var table = Table(args[0]);
            if (table == null || FileOf(Database) == null) return;
            Sql($"REINDEX \"{table.Replace("\"", "\"\"")}\"");
        }
        else if (t[1].Is("CHECKIDENT") && args.Count > 2 && args[1][0].Is("RESEED"))
        {
            // sqlite_sequence has a row for the table only after a first insert, or after
            // CreateTable wrote a seed other than 1. So RESEED on a table that never had a row
            // changes nothing. CHECKIDENT without RESEED neither changes nor reports anything,
            // where SQL Server reports the current identity value.
            using var cmd = Command("UPDATE sqlite_sequence SET seq = @__n WHERE name = @__t COLLATE NOCASE");
            cmd.Parameters.AddWithValue("@__n", SqlType.ToLong(Scalar(args[2])));
            cmd.Parameters.AddWithValue("@__t", Table(args[0]) ?? "");
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>BACKUP DATABASE name TO DISK = 'file' writes a copy of the database's SQLite file there (VACUUM INTO, in place of
    /// one that was there); RESTORE DATABASE name FROM DISK = 'file' [WITH ...] puts such a copy in the database's place, making
    /// the database if it was not there. The options (MOVE, REPLACE, STATS ...) change nothing here.</summary>
    void BackupOrRestore(List<Tok> t)
    {
        bool backup = t[0].Is("BACKUP");
        if (t.Count < 7 || !t[1].Is("DATABASE")) throw new SqlError(155, $"'{(t.Count > 1 ? t[1].Text : "")}' is not a recognized {t[0].Text} option.");
        var name = t[2].Kind == K.Var ? SqlType.ToText(Scalar(t.GetRange(2, 1))) : t[2].Text;
        int disk = t.FindIndex(x => x.Is("DISK"));
        int end = t.FindIndex(disk, x => x.Is("WITH"));
        var path = SqlType.ToText(Scalar(t.GetRange(disk + 2, (end < 0 ? t.Count : end) - disk - 2)));
        var file = FileOf(name);
        if (backup)
        {
            if (file == null) throw new SqlError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
            if (File.Exists(path)) File.Delete(path);
            using var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, DefaultTimeout = 30 }.ToString());
            c.Open();
            using var cmd = c.CreateCommand();
            cmd.CommandText = "VACUUM INTO @p";
            cmd.Parameters.AddWithValue("@p", path);
            cmd.ExecuteNonQuery();
            o.Error(3014, $"BACKUP DATABASE successfully processed {(new FileInfo(path).Length + 8191) / 8192} pages.", 0, "", info: true);
            return;
        }
        if (!File.Exists(path)) throw new SqlError(3201, $"Cannot open backup device '{path}'. Operating system error 2(The system cannot find the file specified.).");
        if (Database.Equals(name, StringComparison.OrdinalIgnoreCase)) Use("master");
        file ??= Path.Combine(dataDir, name + ".db");
        File.Copy(path, file + ".restoring", true);
        foreach (var f in new[] { file + "-wal", file + "-shm" }) File.Delete(f);
        File.Move(file + ".restoring", file, true);
        o.Error(3014, "RESTORE DATABASE successfully processed.", 0, "", info: true);
    }

    readonly Dictionary<string, (List<Tok> Select, List<object[]> Rows, int At)> cursors = new(StringComparer.OrdinalIgnoreCase);
    long fetchStatus = -1;

    readonly HashSet<string> tableVariables = new();

    public bool IsTableVariable(string name) => tableVariables.Contains(name.ToLowerInvariant());

    void DropTableVariables()
    {
        foreach (var v in tableVariables)
            try { Sql($"DROP TABLE IF EXISTS temp.\"{v}\""); } catch (SqliteException) { }
        tableVariables.Clear();
    }

    string bulkTable;
    List<string> bulkColumns;
    bool bulkKeepNulls;

    /// <summary>The rows of SqlBulkCopy: COLMETADATA, ROW tokens, DONE.</summary>
    public void BulkLoad(byte[] m, Out output)
    {
        o = output;
        depth = 0;
        long count = 0;
        bool ok = Guarded(() =>
        {
            if (bulkTable == null) throw new SqlError(4022, "Bulk load data was expected but not sent.");
            var r = new BinaryReader(new MemoryStream(m));
            if (r.ReadByte() != 0x81) throw new SqlError(4022, "Bulk load data lacks its column metadata.");
            var wires = new List<SqlType.Wire>();
            for (int i = r.ReadUInt16(); i > 0 && i != 0xFFFF; i--)
            {
                r.ReadUInt32();
                r.ReadUInt16();
                wires.Add(SqlType.ReadInfo(r));
                r.ReadBytes(r.ReadByte() * 2);
            }
            bool own = trancount == 0;
            if (own) Sql("BEGIN IMMEDIATE");
            try
            {
                var defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                if (!bulkKeepNulls)
                    using (var info = Command($"PRAGMA table_info({bulkTable})"))
                    using (var rd = info.ExecuteReader())
                        while (rd.Read()) if (!rd.IsDBNull(4)) defaults[rd.GetString(1)] = rd.GetString(4);
                using var cmd = Command($"INSERT INTO {bulkTable} ({string.Join(", ", bulkColumns)}) VALUES ({string.Join(", ", bulkColumns.Select((c, i) =>
                    defaults.TryGetValue(c.Trim('[', ']', '"'), out var d) ? $"coalesce(@__{i}, {d})" : "@__" + i))})");
                for (int i = 0; i < wires.Count; i++) cmd.Parameters.Add(new SqliteParameter("@__" + i, DBNull.Value));
                while (r.ReadByte() == 0xD1)
                {
                    for (int i = 0; i < wires.Count; i++) cmd.Parameters[i].Value = SqlType.ToSqlite(SqlType.ReadValue(r, wires[i]));
                    cmd.ExecuteNonQuery();
                    count++;
                }
                if (own) Sql("COMMIT");
            }
            catch
            {
                if (own) Sql("ROLLBACK");
                throw;
            }
        });
        bulkTable = null;
        if (ok) Done(0x10, INSERT, count);
        o.Done(Out.DONE, 0, 0, 0);
    }

    SqliteCommand Command(string sql)
    {
        var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        foreach (var (name, v) in vars)
            if (sql.Contains(name.ToLowerInvariant()))
                cmd.Parameters.AddWithValue(name.ToLowerInvariant(), v.Value ?? DBNull.Value);
        return cmd;
    }

    void Sql(string sql)
    {
        using var cmd = Command(sql);
        cmd.ExecuteNonQuery();
    }

    object Scalar(List<Tok> expr)
    {
        using var cmd = Command("SELECT " + TSql.Emit(TSql.Rewrite(expr, this)));
        var v = cmd.ExecuteScalar();
        return v is DBNull ? null : v;
    }

    bool Truth(List<Tok> cond) => (Current = cond) != null && SqlType.ToLong(Scalar(TSql.Tokenize("CASE WHEN " + TSql.Emit(cond) + " THEN 1 ELSE 0 END"))) == 1;

    /// <summary>The declared type of a column of the tables that a statement names after FROM or JOIN.</summary>
    public SqlType ColumnType(List<Tok> t, string column)
    {
        if (column.StartsWith('@') || column.StartsWith('"')) return null;
        for (int i = 0; i + 1 < t.Count; i++)
        {
            if (!t[i].Is("FROM") && !t[i].Is("JOIN")) continue;
            int j = i + 1;
            while (j + 2 < t.Count && t[j + 1].IsOp(".")) j += 2;
            if (!t[j].IsName) continue;
            using var cmd = Command("SELECT type FROM pragma_table_info(@__t) WHERE name = @__c COLLATE NOCASE");
            cmd.Parameters.AddWithValue("@__t", t[j].Text);
            cmd.Parameters.AddWithValue("@__c", column);
            if (SqlType.Parse(cmd.ExecuteScalar() as string) is { } type) return type;
        }
        return null;
    }

    public SqlType VarType(string name) => vars.TryGetValue(name, out var v) ? v.Type : null;

    void Done(ushort status, ushort command, long count) =>
        o.Done(depth > 0 ? Out.DONEINPROC : Out.DONE, (ushort)(status | 1), command, count);

    void Query(List<Tok> t)
    {
        if (t[0].Is("SELECT") && t.FindIndex(x => x.Is("FOR")) is var forAt && forAt > 0 && forAt + 2 < t.Count && t[forAt + 1].Is("XML") && t[forAt + 2].Is("AUTO"))
        {
            XmlAuto(t, forAt);
            return;
        }
        var hints = TSql.SelectHints(t, this);
        var first = t[0].Text.ToUpperInvariant();
        using (var cmd = Command(TSql.Emit(TSql.Rewrite(t, this))))
        using (var r = cmd.ExecuteReader())
        {
            if (r.FieldCount > 0)
            {
                int rows = Result(r, hints, TSql.SelectNames(t));
                Done((ushort)(nocount ? 0 : 0x10), first == "SELECT" ? SELECT : INSERT, rows);
            }
            else
            {
                while (r.Read()) { }
                ushort command = first switch { "INSERT" => INSERT, "UPDATE" => UPDATE, "DELETE" => DELETE, _ => 0 };
                bool dml = command != 0 || first == "WITH" || first == "MERGE";
                Done((ushort)(dml && !nocount ? 0x10 : 0), command, Math.Max(r.RecordsAffected, 0));
            }
        }
        if (first == "INSERT")
        {
            int at = t.Count > 1 && t[1].Is("INTO") ? 2 : 1;
            while (at + 2 < t.Count && t[at + 1].IsOp(".")) at += 2;
            using var cmd = Command("SELECT changes() > 0 AND sql LIKE '%AUTOINCREMENT%', last_insert_rowid() FROM sqlite_master WHERE name = @__t COLLATE NOCASE");
            cmd.Parameters.AddWithValue("@__t", t[at].Text);
            using var r = cmd.ExecuteReader();
            if (r.Read() && r.GetInt64(0) == 1) identity = scopeIdentity = r.GetInt64(1);
        }
        if (triggered.Count > 0 && first is "INSERT" or "UPDATE" or "DELETE") Fire(first);
    }

    // ---- triggers: AFTER triggers of T-SQL, run with the rows of the statement in inserted and deleted ----

    readonly HashSet<string> triggered = new(StringComparer.OrdinalIgnoreCase), firing = new(StringComparer.OrdinalIgnoreCase);
    long rowcount;

    /// <summary>The table that "inserted" or "deleted" stands for in the trigger that runs now.</summary>
    public string TriggerTable(string name) =>
        firing.Count > 0 && name.ToLowerInvariant() is "inserted" or "deleted" ? $"__{name.Substring(0, 3).ToLowerInvariant()}_{firing.Last()}" : null;

    /// <summary>Temporary tables and SQLite triggers of this connection that keep the rows a statement changes.</summary>
    void Capture(string table)
    {
        var cols = new List<string>();
        using (var cmd = Command("SELECT name FROM pragma_table_info(@__t)"))
        {
            cmd.Parameters.AddWithValue("@__t", table);
            using var r = cmd.ExecuteReader();
            while (r.Read()) cols.Add("\"" + r.GetString(0) + "\"");
        }
        string Row(string prefix) => string.Join(", ", cols.Select(c => prefix + c));
        Sql($@"CREATE TEMP TABLE IF NOT EXISTS ""__ins_{table}"" AS SELECT * FROM main.""{table}"" WHERE 0;
CREATE TEMP TABLE IF NOT EXISTS ""__del_{table}"" AS SELECT * FROM main.""{table}"" WHERE 0;
CREATE TEMP TRIGGER IF NOT EXISTS ""__cap_{table}_i"" AFTER INSERT ON main.""{table}"" BEGIN INSERT INTO ""__ins_{table}"" VALUES ({Row("NEW.")}); END;
CREATE TEMP TRIGGER IF NOT EXISTS ""__cap_{table}_d"" AFTER DELETE ON main.""{table}"" BEGIN INSERT INTO ""__del_{table}"" VALUES ({Row("OLD.")}); END;
CREATE TEMP TRIGGER IF NOT EXISTS ""__cap_{table}_u"" AFTER UPDATE ON main.""{table}"" BEGIN
  INSERT INTO ""__del_{table}"" VALUES ({Row("OLD.")}); INSERT INTO ""__ins_{table}"" VALUES ({Row("NEW.")}); END;");
        triggered.Add(table);
    }

    void DefineTrigger(List<Tok> t, int at, bool replace)
    {
        int on = t.FindIndex(at, x => x.Is("ON"));
        var name = t[on - 1].Text;
        var table = TSql.Rewrite(t.GetRange(on + 1, t.FindIndex(on, x => x.Is("FOR") || x.Is("AFTER") || x.Is("INSTEAD")) - on - 1), this).Last().Text;
        int asAt = t.FindIndex(on, x => x.Is("AS"));
        if (t.Skip(on).Take(asAt - on).Any(x => x.Is("INSTEAD"))) throw new SqlError(40000, "INSTEAD OF triggers are not supported by the stand-in.");
        using (var cmd = Command((replace ? "INSERT OR REPLACE" : "INSERT") + " INTO __triggers (name, tbl, events, body) VALUES (@__n, @__t, @__e, @__b)"))
        {
            cmd.Parameters.AddWithValue("@__n", name);
            cmd.Parameters.AddWithValue("@__t", table);
            cmd.Parameters.AddWithValue("@__e", string.Join(",", t.Skip(on).Take(asAt - on).Where(x => x.Is("INSERT") || x.Is("UPDATE") || x.Is("DELETE")).Select(x => x.Text.ToUpperInvariant())));
            cmd.Parameters.AddWithValue("@__b", TSql.Emit(t.Skip(asAt + 1)));
            try { cmd.ExecuteNonQuery(); }
            catch (SqliteException) { throw new SqlError(2714, $"There is already an object named '{name}' in the database."); }
        }
        Created(name, "TR", replace);
        Capture(table);
        Done(0, 0, 0);
    }

    // ---- scalar functions of T-SQL, which SQLite calls as its own ----

    void DefineFunction(List<Tok> t, int at, bool replace)
    {
        int nameEnd = at + 1;
        while (nameEnd + 1 < t.Count && t[nameEnd].IsOp(".")) nameEnd += 2;
        var name = t[nameEnd - 1].Text;
        int returns = t.FindIndex(nameEnd, x => x.Is("RETURNS"));
        if (returns < 0 || t[returns + 1].Kind == K.Var)
            throw new SqlError(40000, "Only scalar and inline table-valued functions are supported by the stand-in.");
        int asAt = t.FindIndex(returns, x => x.Is("AS") || x.Is("BEGIN"));
        using (var cmd = Command((replace ? "INSERT OR REPLACE" : "INSERT") + " INTO __functions (name, params, body) VALUES (@__n, @__p, @__b)"))
        {
            cmd.Parameters.AddWithValue("@__n", name);
            cmd.Parameters.AddWithValue("@__p", TSql.Emit(t.GetRange(nameEnd, returns - nameEnd)));
            cmd.Parameters.AddWithValue("@__b", TSql.Emit(t.Skip(t[asAt].Is("AS") ? asAt + 1 : asAt)));
            try { cmd.ExecuteNonQuery(); }
            catch (SqliteException) { throw new SqlError(2714, $"There is already an object named '{name}' in the database."); }
        }
        Created(name, "FN", replace);
        Register(name);
        Done(0, 0, 0);
    }

    readonly HashSet<string> functions = new(StringComparer.OrdinalIgnoreCase);

    public bool IsFunction(string name) => functions.Contains(name);

    /// <summary>Inline table-valued functions (RETURNS TABLE AS RETURN (SELECT ...)): SQLite calls them as scalar
    /// functions that give their rows as a JSON array, which CROSS/OUTER APPLY joins through json_each.</summary>
    public bool IsTableFunction(string name) => tableFunctions.Contains(name);

    readonly HashSet<string> tableFunctions = new(StringComparer.OrdinalIgnoreCase);

    void Register(string name)
    {
        functions.Add(name);
        using (var cmd = Command("SELECT body FROM __functions WHERE name = @__n"))
        {
            cmd.Parameters.AddWithValue("@__n", name);
            if (cmd.ExecuteScalar() is string body && TSql.Tokenize(body) is var b && b.Count > 0 && b[0].Is("RETURN")) tableFunctions.Add(name);
        }
        db.CreateFunction(name, (object[] args) => CallFunction(name, args));
    }

    /// <summary>The rows of an inline table-valued function's SELECT, with its parameters set, as a JSON array of objects.</summary>
    string TableRows(List<Tok> body)
    {
        int from = body.FindIndex(x => x.Is("SELECT"));
        int to = body.FindLastIndex(x => x.IsOp(")"));
        var select = body.GetRange(from, (body[1].IsOp("(") ? to : body.Count) - from);
        var rows = new List<Dictionary<string, object>>();
        using (var cmd = Command(TSql.Emit(TSql.Rewrite(select, this))))
        using (var r = cmd.ExecuteReader())
            while (r.Read())
            {
                var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < r.FieldCount; i++) row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
                rows.Add(row);
            }
        return System.Text.Json.JsonSerializer.Serialize(rows);
    }

    object CallFunction(string name, object[] args)
    {
        string declared, body;
        using (var cmd = Command("SELECT params, body FROM __functions WHERE name = @__n"))
        {
            cmd.Parameters.AddWithValue("@__n", name);
            using var r = cmd.ExecuteReader();
            if (!r.Read()) throw new SqlError(4121, $"Cannot find either column \"dbo\" or the user-defined function \"{name}\".");
            (declared, body) = (r.GetString(0), r.GetString(1));
        }
        var decls = Params(TSql.Tokenize(declared));
        var saved = (vars, nocount, scopeIdentity, depth, Current);
        vars = new(StringComparer.OrdinalIgnoreCase);
        // Missing arguments become NULL, extra ones are dropped, and parameter defaults are never
        // used. SQL Server rejects a function call with the wrong number of arguments.
        for (int i = 0; i < decls.Count; i++)
            vars[decls[i].Name] = new Var { Type = decls[i].Type, Value = i < args.Length ? args[i] ?? DBNull.Value : DBNull.Value };
        try
        {
            if (tableFunctions.Contains(name)) return TableRows(TSql.Tokenize(body));
            // The body runs like any batch, so it may insert, update or delete table rows, which
            // SQL Server does not allow inside a function.
            Run(body);
            return null;
        }
        catch (ReturnSignal r) { return r.Value; }
        finally { (vars, nocount, scopeIdentity, depth, Current) = saved; }
    }

    void Fire(string action)
    {
        foreach (var table in triggered.Where(x => !firing.Contains(x)).ToList())
        {
            long inserted, deleted;
            using (var cmd = Command($"SELECT (SELECT count(*) FROM \"__ins_{table}\"), (SELECT count(*) FROM \"__del_{table}\")"))
            using (var r = cmd.ExecuteReader())
            {
                r.Read();
                (inserted, deleted) = (r.GetInt64(0), r.GetInt64(1));
            }
            if (inserted + deleted == 0) continue;
            var bodies = new List<string>();
            using (var cmd = Command("SELECT body FROM __triggers WHERE tbl = @__t AND ',' || events || ',' LIKE '%,' || @__e || ',%'"))
            {
                cmd.Parameters.AddWithValue("@__t", table);
                cmd.Parameters.AddWithValue("@__e", action);
                using var r = cmd.ExecuteReader();
                while (r.Read()) bodies.Add(r.GetString(0));
            }
            var saved = (vars, nocount, scopeIdentity, depth, rowcount);
            firing.Add(table);
            try
            {
                foreach (var body in bodies)
                {
                    (vars, scopeIdentity, rowcount) = (new(StringComparer.OrdinalIgnoreCase), null, action == "DELETE" ? deleted : inserted);
                    depth++;
                    try { Run(body); } catch (ReturnSignal) { }
                    depth--;
                }
            }
            finally
            {
                firing.Remove(table);
                (vars, nocount, scopeIdentity, depth, rowcount) = saved;
                Sql($"DELETE FROM \"__ins_{table}\"; DELETE FROM \"__del_{table}\"");
            }
        }
    }

    /// <summary>Sends a result set: the column types come from the declared types, else from the SELECT list, else from the values.</summary>
    int Result(SqliteDataReader r, List<SqlType> hints, List<string> names = null)
    {
        var (cols, rows) = Read(r, hints, names);
        o.ColMetadata(cols);
        foreach (var row in rows) o.Row(cols, row);
        return rows.Count;
    }

    (List<Column>, List<object[]>) Read(SqliteDataReader r, List<SqlType> hints, List<string> names = null)
    {
        int n = r.FieldCount;
        var schema = r.GetSchemaTable();
        var rows = new List<object[]>();
        while (!fmtonly && r.Read())
        {
            var a = new object[n];
            r.GetValues(a);
            rows.Add(a);
        }
        var cols = new List<Column>();
        for (int i = 0; i < n; i++)
        {
            var name = names != null && names.Count == n && names[i] != null ? names[i] : r.GetName(i); // a column as the SELECT writes it
            var table = schema.Rows[i]["BaseTableName"] as string;
            var column = schema.Rows[i]["BaseColumnName"] as string;
            SqlType type = null;
            bool identity = false;
            if (!string.IsNullOrEmpty(table) && !string.IsNullOrEmpty(column))
            {
                using var cmd = Command("SELECT type, pk FROM pragma_table_info(@__t) WHERE name = @__c");
                cmd.Parameters.AddWithValue("@__t", table);
                cmd.Parameters.AddWithValue("@__c", column);
                using var info = cmd.ExecuteReader();
                if (info.Read())
                {
                    type = SqlType.Parse(info.GetString(0));
                    identity = info.GetString(0) == "INTEGER" && info.GetInt64(1) == 1;
                }
            }
            else if (!Regex.IsMatch(name, @"^[\p{L}_#][\p{L}\p{N}_#$@]*$")) name = "";
            if (type == null && hints != null && hints.Count == n) type = hints[i];
            var values = rows.Select(x => x[i]);
            cols.Add(new Column(name, (type ?? SqlType.FromValues(values)).Fit(values), identity));
        }
        return (cols, rows);
    }

    /// <summary>
    /// SELECT ... FOR XML AUTO [, ELEMENTS]: one xml value, an element for each table of the SELECT list in the order
    /// they come, nested, rows that repeat a table's values sharing its element.
    /// </summary>
    void XmlAuto(List<Tok> t, int forAt)
    {
        bool elements = t.Skip(forAt).Any(x => x.Is("ELEMENTS"));
        t = t.Take(forAt).ToList();
        int end = TSql.ListEnd(t, 1), from = TSql.ListEnd(t, 1);
        var items = TSql.Split(t, 1, end);
        var tables = new List<string>();
        var level = new List<int>();
        string current = from < t.Count && t[from].Is("FROM") ? t[from + 1].Text : "row";
        foreach (var item in items)
        {
            if (item.Count >= 3 && item[0].IsName && item[1].IsOp(".") && item[2].IsName) current = item[0].Text;
            if (!tables.Contains(current, StringComparer.OrdinalIgnoreCase)) tables.Add(current);
            level.Add(tables.FindIndex(x => x.Equals(current, StringComparison.OrdinalIgnoreCase)));
        }
        List<Column> cols;
        List<object[]> rows;
        using (var cmd = Command(TSql.Emit(TSql.Rewrite(t, this))))
        using (var r = cmd.ExecuteReader())
            (cols, rows) = Read(r, TSql.SelectHints(t, this), TSql.SelectNames(t));
        var xml = new System.Text.StringBuilder();
        var open = new List<object[]>();
        foreach (var row in rows)
        {
            object[] Key(int l) => Enumerable.Range(0, cols.Count).Where(i => level[i] == l).Select(i => row[i]).ToArray();
            int same = 0;
            while (same < open.Count && open[same].SequenceEqual(Key(same))) same++;
            for (int l = open.Count - 1; l >= same; l--) xml.Append($"</{tables[l]}>");
            open.RemoveRange(same, open.Count - same);
            for (int l = same; l < tables.Count; l++)
            {
                var fields = Enumerable.Range(0, cols.Count).Where(i => level[i] == l && row[i] is not (null or DBNull)).ToList();
                string Text(int i) => System.Security.SecurityElement.Escape(XmlText(cols[i].Type, row[i]));
                xml.Append('<').Append(tables[l]);
                if (!elements) foreach (var i in fields) xml.Append($" {cols[i].Name}=\"{Text(i)}\"");
                xml.Append('>');
                if (elements) foreach (var i in fields) xml.Append($"<{cols[i].Name}>{Text(i)}</{cols[i].Name}>");
                open.Add(Key(l));
            }
        }
        for (int l = open.Count - 1; l >= 0; l--) xml.Append($"</{tables[l]}>");
        var column = new List<Column> { new("XML_F52E2B61-18A1-11d1-B105-00805F49916B", SqlType.Xml) };
        o.ColMetadata(column);
        if (rows.Count > 0) o.Row(column, new object[] { xml.ToString() });
        Done((ushort)(nocount ? 0 : 0x10), SELECT, rows.Count > 0 ? 1 : 0);
    }

    /// <summary>A value as FOR XML writes it.</summary>
    static string XmlText(SqlType type, object v) => type.Tds switch
    {
        SqlType.DECIMALN or SqlType.MONEYN => Math.Round(SqlType.ToDecimal(v), type.Scale).ToString("F" + type.Scale, System.Globalization.CultureInfo.InvariantCulture),
        SqlType.DATETIMN or SqlType.DATETIME2N => SqlType.ToDateTime(v).ToString("yyyy-MM-ddTHH:mm:ss.FFF", System.Globalization.CultureInfo.InvariantCulture),
        SqlType.DATEN => SqlType.ToDateTime(v).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
        SqlType.BITN => SqlType.ToLong(v) != 0 ? "1" : "0",
        SqlType.GUID => SqlType.ToGuid(v).ToString("D").ToUpperInvariant(),
        _ => SqlType.ToText(v),
    };

    // ---- variables ----

    void Set(List<Tok> t)
    {
        if (t.Count < 2) return;
        if (t[1].Kind == K.Var)
        {
            var name = t[1].Text;
            if (!vars.TryGetValue(name, out var v)) throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");
            var expr = t.Skip(3).ToList();
            if (t[2].Text is "+=" or "-=" or "*=" or "/=") expr = TSql.Tokenize(name + " " + t[2].Text[0] + " (" + TSql.Emit(expr) + ")");
            v.Value = Scalar(expr) ?? DBNull.Value;
            return;
        }
        if (t[1].Is("NOCOUNT")) nocount = t[2].Is("ON");
        if (t[1].Is("FMTONLY")) fmtonly = t[2].Is("ON"); // only the columns of results, as SchemaOnly and SqlBulkCopy ask
        if (t[1].Is("NOEXEC")) noexec = t[2].Is("ON");
        // Other SET options (ANSI_NULLS, XACT_ABORT, IDENTITY_INSERT, TRANSACTION ISOLATION LEVEL ...) change nothing here.
    }

    void Declare(List<Tok> t)
    {
        foreach (var item in TSql.Split(t, 1, t.Count))
        {
            if (item.Count < 2 || item[0].Kind != K.Var) throw new SqlError(102, "Incorrect syntax near 'DECLARE'.");
            int eq = item.FindIndex(x => x.IsOp("="));
            var type = item.Skip(item[1].Is("AS") ? 2 : 1).Take((eq < 0 ? item.Count : eq) - (item[1].Is("AS") ? 2 : 1)).ToList();
            if (type.Count > 0 && type[0].Is("TABLE") || type.Count > 0 && type[0].Is("CURSOR"))
                throw new SqlError(40000, "Table variables and cursors are not supported by the stand-in.");
            // A second DECLARE of the same name replaces the variable here, where SQL Server
            // rejects the batch with error 134.
            vars[item[0].Text] = new Var
            {
                Type = SqlType.Parse(TSql.Emit(type.Select(x => new Tok(K.Word, x.Text)))),
                Value = eq < 0 ? DBNull.Value : Scalar(item.Skip(eq + 1).ToList()) ?? DBNull.Value,
            };
        }
    }

    /// <summary>SELECT @a = x, @b = y FROM ...: the variables take the values of the last row.</summary>
    void AssignSelect(List<Tok> t)
    {
        int end = 1, depth = 0;
        for (; end < t.Count; end++)
        {
            if (t[end].IsOp("(")) depth++;
            else if (t[end].IsOp(")")) depth--;
            else if (depth == 0 && (t[end].Is("FROM") || t[end].Is("WHERE") || t[end].Is("GROUP") || t[end].Is("ORDER") || t[end].Is("HAVING"))) break;
        }
        var items = TSql.Split(t, 1, end);
        var q = new List<Tok> { t[0] };
        foreach (var item in items)
        {
            if (q.Count > 1) q.Add(new Tok(K.Op, ","));
            q.AddRange(item.Skip(2));
        }
        q.AddRange(t.Skip(end));
        using var cmd = Command(TSql.Emit(TSql.Rewrite(q, this)));
        using var r = cmd.ExecuteReader();
        while (r.Read())
            for (int i = 0; i < items.Count; i++)
            {
                if (!vars.TryGetValue(items[i][0].Text, out var v)) throw new SqlError(137, $"Must declare the scalar variable \"{items[i][0].Text}\".");
                v.Value = r.GetValue(i);
            }
    }

    // ---- transactions ----

    public void Begin(Out output)
    {
        if (trancount > 0) { trancount++; return; }
        // A transaction begun while another session's is still open after 2 s joins that one, as a write does (Statement).
        Session holder = null;
        // In SQL Server, transactions that write different rows run side by side. Here BEGIN
        // IMMEDIATE locks the whole database file for writing, so a second session's BEGIN joins
        // the open transaction after 2 s, and that session's COMMIT then commits nothing itself.
        for (var waited = 0; waited < 2000 && (holder = Holder()) != null; waited += 50) Thread.Sleep(50);
        if (holder != null) joined = borrowed = holder;
        else Sql("BEGIN IMMEDIATE");
        trancount = 1; // only now may another session's write run on this connection (above)
        transaction = BitConverter.GetBytes(Interlocked.Increment(ref transactions));
        output.EnvChange(8, transaction, Array.Empty<byte>());
    }

    public void Commit(Out output)
    {
        if (trancount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        if (--trancount > 0) return;
        if (joined != null) joined = borrowed = null; // its rows go with the joined transaction's commit
        else Sql("COMMIT");
        output.EnvChange(9, Array.Empty<byte>(), transaction);
    }

    public void Rollback(Out output)
    {
        if (trancount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        trancount = 0;
        // A ROLLBACK by the session that joined undoes none of its own writes. They stay in the
        // other session's transaction and are kept if that one commits, unlike SQL Server, where a
        // ROLLBACK always undoes the session's own work.
        if (joined != null) joined = borrowed = null;
        else try { Sql("ROLLBACK"); } catch (SqliteException) { }
        output.EnvChange(10, Array.Empty<byte>(), transaction);
    }

    // ---- procedures ----

    sealed class Decl { public string Name; public SqlType Type; public List<Tok> Default; public bool Output; }

    static List<Decl> Params(List<Tok> t)
    {
        if (t.Count > 0 && t[0].IsOp("(") && TSql.Close(t, 0) == t.Count - 1) t = t.GetRange(1, t.Count - 2);
        var list = new List<Decl>();
        foreach (var p in TSql.Split(t, 0, t.Count))
        {
            if (p.Count == 0) continue;
            var d = new Decl { Name = p[0].Text };
            int i = p.Count > 1 && p[1].Is("AS") ? 2 : 1, start = i;
            while (i < p.Count && !p[i].IsOp("=") && !p[i].Is("OUTPUT") && !p[i].Is("OUT") && !p[i].Is("READONLY")) i++;
            d.Type = SqlType.Parse(TSql.Emit(p.GetRange(start, i - start).Select(x => new Tok(K.Word, x.Text))));
            if (i < p.Count && p[i].IsOp("="))
            {
                int j = ++i;
                while (i < p.Count && !p[i].Is("OUTPUT") && !p[i].Is("OUT")) i++;
                d.Default = p.GetRange(j, i - j);
            }
            d.Output = i < p.Count && (p[i].Is("OUTPUT") || p[i].Is("OUT"));
            list.Add(d);
        }
        return list;
    }

    /// <summary>Runs a procedure made with CREATE PROC; returns its return status.</summary>
    int Call(string name, List<Param> args, Dictionary<string, object> outputs)
    {
        // Only the last name part counts: schema and database parts are dropped, so dbo.p, x.p and
        // otherdb.dbo.p all reach procedure p of the current database. SQL Server resolves each
        // part.
        name = TSql.Tokenize(name).Last(x => x.IsName).Text;
        if (name.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) && SystemProcedure(name.ToLowerInvariant(), args) is int done) return done;
        string declared, body;
        using (var cmd = Command("SELECT params, body FROM __procs WHERE name = @__n"))
        {
            cmd.Parameters.AddWithValue("@__n", name);
            using var r = cmd.ExecuteReader();
            if (!r.Read()) throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
            (declared, body) = (r.GetString(0), r.GetString(1));
        }
        var decls = Params(TSql.Tokenize(declared));
        var scope = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Count; i++)
        {
            var a = args[i];
            if (!string.IsNullOrEmpty(a.Name) && !decls.Any(d => d.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase)))
                throw new SqlError(8145, $"{a.Name} is not a parameter for procedure {name}.");
            if (string.IsNullOrEmpty(a.Name) && i >= decls.Count)
                throw new SqlError(8144, $"Procedure or function {name} has too many arguments specified.");
        }
        foreach (var d in decls)
        {
            var a = args.FirstOrDefault(x => d.Name.Equals(x.Name, StringComparison.OrdinalIgnoreCase))
                    ?? (decls.IndexOf(d) < args.Count && string.IsNullOrEmpty(args[decls.IndexOf(d)].Name) ? args[decls.IndexOf(d)] : null);
            if (a == null && d.Default == null)
                throw new SqlError(201, $"Procedure or function '{name}' expects parameter '{d.Name}', which was not supplied.");
            scope[d.Name] = new Var { Type = d.Type, Value = a != null ? SqlType.ToSqlite(a.Value) : Scalar(d.Default) ?? DBNull.Value };
        }
        var saved = (vars, nocount, scopeIdentity, depth);
        (vars, scopeIdentity) = (scope, null);
        depth++;
        try
        {
            int status = 0;
            try { Run(body); } catch (ReturnSignal r) { status = r.Status; }
            foreach (var a in args.Where(x => x.Output))
            {
                var d = string.IsNullOrEmpty(a.Name) ? decls[args.IndexOf(a)] : decls.First(x => x.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase));
                outputs[string.IsNullOrEmpty(a.Name) ? d.Name : a.Name] = scope[d.Name].Value;
            }
            return status;
        }
        finally { (vars, nocount, scopeIdentity, depth) = saved; }
    }

    static readonly Dictionary<string, Session> AppLocks = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>The system procedures that the code calls; null for a name that is none of them.</summary>
    int? SystemProcedure(string name, List<Param> args)
    {
        string Arg(int position, string param) =>
            (args.FirstOrDefault(a => string.Equals(a.Name, param, StringComparison.OrdinalIgnoreCase))?.Value
             ?? (position < args.Count && string.IsNullOrEmpty(args[position].Name) ? args[position].Value : null)) is { } v and not DBNull ? SqlType.ToText(v) : null;
        switch (name)
        {
            case "sp_getapplock": case "sp_releaseapplock":
            {
                // application locks of the session, by database and resource name
                var key = Database + "/" + Arg(0, "@Resource");
                // A lock counts as held only while its holder is logged in. sp_getapplock answers
                // -1 at once instead of waiting out @LockTimeout, and it ignores @LockMode (so two
                // Shared requests conflict) and @LockOwner. The lock lasts until sp_releaseapplock
                // or the end of the holder's session, while SQL Server's default Transaction owner
                // releases it at commit or rollback.
                lock (AppLocks)
                {
                    AppLocks.TryGetValue(key, out var owner);
                    if (name == "sp_releaseapplock")
                    {
                        if (owner != this) return -999;
                        AppLocks.Remove(key);
                        return 0;
                    }
                    if (owner != null && owner != this && Logins.ContainsKey(owner)) return -1;
                    AppLocks[key] = this;
                    return 0;
                }
            }
            case "sp_columns":
            {
                // Only seven result columns are sent, and TYPE_NAME is the SQLite declared type
                // text. SQL Server's sp_columns also returns DATA_TYPE, PRECISION, LENGTH and
                // more.
                using var cmd = Command("SELECT db_name() AS TABLE_QUALIFIER, 'dbo' AS TABLE_OWNER, @__t AS TABLE_NAME, name AS COLUMN_NAME, "
                                        + "type AS TYPE_NAME, 1 - \"notnull\" AS NULLABLE, cid + 1 AS ORDINAL_POSITION FROM pragma_table_info(@__t)");
                cmd.Parameters.AddWithValue("@__t", Arg(0, "@table_name"));
                using var r = cmd.ExecuteReader();
                Done(0x10, SELECT, Result(r, null));
                return 0;
            }
            case "sp_msforeachtable":
            {
                var tables = new List<string>();
                using (var cmd = Command("SELECT TABLE_NAME FROM information_schema_tables WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY 1"))
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) tables.Add(r.GetString(0));
                // Only @command1 runs, with ? as its sole placeholder. SQL Server's @command2,
                // @command3, @replacechar, @whereand and the pre- and post-commands are ignored.
                foreach (var table in tables) Run(Arg(0, "@command1").Replace("?", "[dbo].[" + table + "]"));
                return 0;
            }
            case "sp_rename":
            {
                var from = TSql.Tokenize(Arg(0, "@objname")).Where(x => x.IsName).Select(x => x.Text).ToList();
                var to = Arg(1, "@newname");
                // Only objtype COLUMN gets its own handling; any other objtype, or none, renames
                // through ALTER TABLE. So a view, index or procedure cannot be renamed here,
                // though SQL Server renames them.
                if (Arg(2, "@objtype")?.Equals("COLUMN", StringComparison.OrdinalIgnoreCase) == true)
                    Sql($"ALTER TABLE \"{from[^2]}\" RENAME COLUMN \"{from[^1]}\" TO \"{to}\"");
                else Sql($"ALTER TABLE \"{from[^1]}\" RENAME TO \"{to}\"");
                return 0;
            }
            case "sp_columns_managed":
            {
                // what SqlConnection.GetSchema("Columns") runs: @Catalog, @Owner, @Table, @Column
                using var cmd = Command("SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, COLUMN_DEFAULT, IS_NULLABLE, DATA_TYPE, "
                    + "CHARACTER_MAXIMUM_LENGTH, CASE WHEN CHARACTER_MAXIMUM_LENGTH > 0 AND DATA_TYPE LIKE 'n%' THEN 2 * CHARACTER_MAXIMUM_LENGTH ELSE CHARACTER_MAXIMUM_LENGTH END "
                    + "AS CHARACTER_OCTET_LENGTH, NULL AS NUMERIC_PRECISION, NULL AS NUMERIC_PRECISION_RADIX, NULL AS NUMERIC_SCALE, NULL AS DATETIME_PRECISION, "
                    + "NULL AS CHARACTER_SET_CATALOG, NULL AS CHARACTER_SET_SCHEMA, NULL AS CHARACTER_SET_NAME, NULL AS COLLATION_CATALOG, 0 AS IS_SPARSE, "
                    + "0 AS IS_COLUMN_SET, 0 AS IS_FILESTREAM FROM information_schema_columns WHERE (@__a IS NULL OR TABLE_CATALOG = @__a) "
                    + "AND (@__b IS NULL OR TABLE_SCHEMA = @__b) AND (@__c IS NULL OR TABLE_NAME = @__c) AND (@__d IS NULL OR COLUMN_NAME = @__d) "
                    + "ORDER BY TABLE_NAME, ORDINAL_POSITION");
                foreach (var (p, i) in new[] { ("@__a", 0), ("@__b", 1), ("@__c", 2), ("@__d", 3) })
                    cmd.Parameters.AddWithValue(p, (object)Arg(i, new[] { "@Catalog", "@Owner", "@Table", "@Column" }[i]) ?? DBNull.Value);
                using var r = cmd.ExecuteReader();
                Done(0x10, SELECT, Result(r, null));
                return 0;
            }
            // sp_dbcmptlevel neither sets nor reports a compatibility level here; it only returns
            // success.
            case "sp_dbcmptlevel": return 0;
            default: return null;
        }
    }

    /// <summary>EXEC name [@p =] value [OUTPUT], ... ; EXEC sp_executesql ...; EXEC ('sql').</summary>
    void ExecStatement(List<Tok> t)
    {
        if (t.Count > 1 && t[1].IsOp("("))
        {
            var sql = SqlType.ToText(Scalar(t.GetRange(2, TSql.Close(t, 1) - 2)));
            if (string.IsNullOrWhiteSpace(sql)) return; // EXEC of an empty or NULL string does nothing
            var saved = vars;
            vars = new(StringComparer.OrdinalIgnoreCase);
            try { Run(sql); } finally { vars = saved; }
            return;
        }
        int at = 1;
        string returnTo = null;
        if (t.Count > 3 && t[1].Kind == K.Var && t[2].IsOp("=")) { returnTo = t[1].Text; at = 3; }
        int nameEnd = at;
        while (nameEnd < t.Count && (t[nameEnd].IsOp(".") || (t[nameEnd].IsName && (nameEnd == at || t[nameEnd - 1].IsOp("."))))) nameEnd++;
        var name = t[nameEnd - 1].Text;
        if (name.StartsWith("sp_tablecollations", StringComparison.OrdinalIgnoreCase))
        {
            // SqlBulkCopy asks for the collation of each column of the table it fills.
            var table = TSql.Tokenize(SqlType.ToText(Scalar(t.GetRange(nameEnd, t.Count - nameEnd)))).Last(x => x.IsName).Text;
            // Every char and text column is reported with SQL_Latin1_General_CP1_CI_AS and the
            // same fixed collation bytes, whatever COLLATE the column or ALTER DATABASE gave. SQL
            // Server reports each column's own collation.
            using var cmd = Command("SELECT cid + 1 AS colid, name, CASE WHEN type LIKE '%char%' OR type LIKE '%text%' THEN X'0904D00034' END AS tds_collation, "
                                    + "CASE WHEN type LIKE '%char%' OR type LIKE '%text%' THEN 'SQL_Latin1_General_CP1_CI_AS' END AS collation FROM pragma_table_info(@__t)");
            cmd.Parameters.AddWithValue("@__t", table);
            using var r = cmd.ExecuteReader();
            Done(0x10, SELECT, Result(r, null));
            return;
        }
        var args = new List<Param>();
        var targets = new Dictionary<Param, string>();
        foreach (var a in TSql.Split(t, nameEnd, t.Count))
        {
            if (a.Count == 0) continue;
            var p = new Param();
            var expr = a;
            if (a.Count > 2 && a[0].Kind == K.Var && a[1].IsOp("=")) { p.Name = a[0].Text; expr = a.Skip(2).ToList(); }
            if (expr.Count > 1 && (expr[^1].Is("OUTPUT") || expr[^1].Is("OUT")))
            {
                p.Output = true;
                expr = expr.Take(expr.Count - 1).ToList();
                targets[p] = expr[0].Text;
            }
            if (expr.Count == 1 && expr[0].Is("DEFAULT")) continue;
            p.Value = Scalar(expr);
            p.Type = expr.Count == 1 && expr[0].Kind == K.Var ? VarType(expr[0].Text) : null;
            p.Type ??= SqlType.FromValues(new[] { p.Value });
            args.Add(p);
        }
        var outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        int status = 0;
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            ExecuteSql(SqlType.ToText(args[0].Value), args.Count > 1 ? args[1].Value as string : null, args.Skip(2).ToList(), outputs);
        else
        {
            for (int i = 0; i < args.Count; i++) args[i].Name ??= "";
            status = Call(name, args, outputs);
        }
        foreach (var (p, target) in targets)
        {
            var key = string.IsNullOrEmpty(p.Name) ? outputs.Keys.ElementAtOrDefault(args.IndexOf(p)) : p.Name;
            if (key != null && outputs.TryGetValue(key, out var v) && vars.TryGetValue(target, out var var)) var.Value = v;
        }
        if (returnTo != null && vars.TryGetValue(returnTo, out var ret)) ret.Value = (long)status;
    }

    // ---- definitions ----

    void Ddl(List<Tok> t)
    {
        int i = 1;
        bool orAlter = t.Count > 3 && t[1].Is("OR") && t[2].Is("ALTER");
        if (orAlter) i = 3;
        bool create = t[0].Is("CREATE"), drop = t[0].Is("DROP");
        var what = t[i].Text.ToUpperInvariant();
        switch (what)
        {
            case "DATABASE":
            {
                bool ifExists = drop && t[i + 1].Is("IF");
                var name = t[ifExists ? i + 3 : i + 1].Text;
                var file = FileOf(name);
                if (create)
                {
                    if (file != null) throw new SqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
                    // Only the name is read. A COLLATE clause, file specifications and other
                    // options of CREATE DATABASE change nothing, so a new database starts with
                    // DefaultCollation.
                    using var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = Path.Combine(dataDir, name + ".db"), Pooling = false }.ToString());
                    c.Open();
                    using var cmd = c.CreateCommand();
                    cmd.CommandText = "PRAGMA journal_mode=WAL; CREATE TABLE IF NOT EXISTS __procs (name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT);";
                    cmd.ExecuteNonQuery();
                }
                else if (drop)
                {
                    if (file == null)
                    {
                        if (ifExists) return;
                        throw new SqlError(3701, $"Cannot drop the database '{name}', because it does not exist or you do not have permission.");
                    }
                    if (Database.Equals(name, StringComparison.OrdinalIgnoreCase)) Use("master");
                    foreach (var f in new[] { file, file + "-wal", file + "-shm", CollationFile(name) }) File.Delete(f);
                }
                else if (file != null && t.FindIndex(x => x.Is("COLLATE")) is var collate && collate > 0 && collate + 1 < t.Count)
                    File.WriteAllText(CollationFile(Path.GetFileNameWithoutExtension(file)), t[collate + 1].Text); // ALTER DATABASE ... COLLATE
                return; // the other ALTER DATABASE options change nothing here
            }
            case "PROC": case "PROCEDURE":
                if (drop) { DropProcs(t, i + 1); return; }
                DefineProc(t, i + 1, create && !orAlter, !create);
                return;
            case "TABLE":
                if (create) { CreateTable(t, i + 1); return; }
                if (t[0].Is("ALTER")) { AlterTable(t, i + 1); return; }
                break;
            case "VIEW":
                if (!drop)
                {
                    int asAt = t.FindIndex(x => x.Is("AS"));
                    var head = TSql.Rewrite(t.GetRange(i + 1, asAt - i - 1), this);
                    var name = head[0].Text;
                    if (t[0].Is("ALTER") || orAlter) Sql($"DROP VIEW IF EXISTS \"{name}\"");
                    Sql("CREATE VIEW " + TSql.Emit(head.Where(x => !x.Is("SCHEMABINDING") && !x.Is("WITH"))) + " AS "
                        + TSql.Emit(TSql.Rewrite(t.Skip(asAt + 1).ToList(), this)));
                    Created(name, "V", !create || orAlter);
                    Done(0, 0, 0);
                    return;
                }
                break;
            case "UNIQUE": case "INDEX": case "CLUSTERED": case "NONCLUSTERED":
                if (create) { CreateIndex(t); return; }
                if (drop)
                {
                    foreach (var ix in TSql.Split(t, i + 1, t.Count))
                    {
                        var on = ix.FindIndex(x => x.Is("ON"));
                        var name = ix[on < 0 ? ix.Count - 1 : on - 1].Text;
                        Sql($"DROP INDEX IF EXISTS \"{name}\"");
                    }
                    return;
                }
                break;
            case "SCHEMA": case "USER": case "LOGIN": case "ROLE": case "STATISTICS":
                return; // security and statistics mean nothing here
            case "TRIGGER":
                if (drop)
                {
                    foreach (var n in TSql.Split(t, t[i + 1].Is("IF") ? i + 3 : i + 1, t.Count))
                    {
                        // Dropping a trigger (or, below, a function) that does not exist passes
                        // silently, where SQL Server raises error 3701 unless IF EXISTS is given.
                        using var cmd = Command("DELETE FROM __triggers WHERE name = @__n");
                        cmd.Parameters.AddWithValue("@__n", n.Last(x => x.IsName).Text);
                        cmd.ExecuteNonQuery();
                    }
                    return;
                }
                DefineTrigger(t, i + 1, !create || orAlter);
                return;
            case "FUNCTION":
                if (drop)
                {
                    foreach (var n in TSql.Split(t, t[i + 1].Is("IF") ? i + 3 : i + 1, t.Count))
                    {
                        using var cmd = Command("DELETE FROM __functions WHERE name = @__n");
                        cmd.Parameters.AddWithValue("@__n", n.Last(x => x.IsName).Text);
                        cmd.ExecuteNonQuery();
                    }
                    return;
                }
                DefineFunction(t, i + 1, !create || orAlter);
                return;
            case "TYPE":
                throw new SqlError(40000, $"{what} is not supported by the stand-in.");
        }
        if (drop && t.Count > i + 1)
        {
            bool ifExists = t[i + 1].Is("IF");
            foreach (var obj in TSql.Split(t, ifExists ? i + 3 : i + 1, t.Count))
                Query(TSql.Tokenize($"DROP {what} {(ifExists ? "IF EXISTS " : "")}{TSql.Emit(obj)}"));
            return;
        }
        Query(t);
    }

    void DropProcs(List<Tok> t, int at)
    {
        bool ifExists = t.Count > at + 1 && t[at].Is("IF");
        foreach (var p in TSql.Split(t, ifExists ? at + 2 : at, t.Count))
        {
            using var cmd = Command("DELETE FROM __procs WHERE name = @__n");
            cmd.Parameters.AddWithValue("@__n", p.Last(x => x.IsName).Text);
            if (cmd.ExecuteNonQuery() == 0 && !ifExists)
                throw new SqlError(3701, $"Cannot drop the procedure '{p.Last(x => x.IsName).Text}', because it does not exist or you do not have permission.");
        }
    }

    void DefineProc(List<Tok> t, int at, bool mustBeNew, bool mustExist)
    {
        int nameEnd = at + 1;
        while (nameEnd + 1 < t.Count && t[nameEnd].IsOp(".")) nameEnd += 2;
        var name = t[nameEnd - 1].Text;
        if (nameEnd + 1 < t.Count && t[nameEnd].IsOp(";")) nameEnd += 2; // ;1
        int asAt = nameEnd, depth = 0;
        for (; asAt < t.Count; asAt++)
        {
            if (t[asAt].IsOp("(")) depth++;
            else if (t[asAt].IsOp(")")) depth--;
            else if (depth == 0 && t[asAt].Is("AS") && t[asAt - 1].Kind != K.Var && !t[asAt - 1].Is("EXECUTE") && !t[asAt - 1].Is("EXEC")) break;
        }
        if (asAt >= t.Count) throw new SqlError(156, "Incorrect syntax: CREATE PROCEDURE needs AS.");
        // WITH RECOMPILE, ENCRYPTION, EXECUTE AS and the other procedure options are cut off here
        // and have no effect.
        int withAt = t.FindIndex(nameEnd, asAt - nameEnd, x => x.Is("WITH"));
        var declared = t.GetRange(nameEnd, (withAt < 0 ? asAt : withAt) - nameEnd);
        using var cmd = Command(mustBeNew ? "INSERT INTO __procs (name, params, body) VALUES (@__n, @__p, @__b)"
            : mustExist ? "UPDATE __procs SET params = @__p, body = @__b WHERE name = @__n"
            : "INSERT OR REPLACE INTO __procs (name, params, body) VALUES (@__n, @__p, @__b)");
        cmd.Parameters.AddWithValue("@__n", name);
        cmd.Parameters.AddWithValue("@__p", TSql.Emit(declared));
        // The body is stored as text and not parsed until the procedure runs, so a syntax error in
        // it shows only at the first EXEC. SQL Server's CREATE PROCEDURE rejects it at once.
        cmd.Parameters.AddWithValue("@__b", TSql.Emit(t.Skip(asAt + 1)));
        try
        {
            if (cmd.ExecuteNonQuery() == 0) throw new SqlError(208, $"Invalid object name '{name}'.");
        }
        catch (SqliteException) when (mustBeNew)
        {
            throw new SqlError(2714, $"There is already an object named '{name}' in the database.");
        }
        Created(name, "P", !mustBeNew);
        Done(0, 0, 0);
    }

    /// <summary>
    /// Keeps the time an object is made (sys.objects.create_date), and a named constraint with the table it belongs to; an
    /// ALTER keeps the first time. A new table starts without the constraints of one that had its name before.
    /// </summary>
    void Created(string name, string type, bool keep, string parent = null)
    {
        using var cmd = Command((type == "U" ? "DELETE FROM __objects WHERE parent = @__n; " : "") + (keep ? "INSERT OR IGNORE" : "INSERT OR REPLACE")
                                + " INTO __objects (name, type, parent, created) VALUES (@__n, @__t, @__p, " + TSql.Now + ")");
        cmd.Parameters.AddWithValue("@__n", name);
        cmd.Parameters.AddWithValue("@__t", type);
        cmd.Parameters.AddWithValue("@__p", (object)parent ?? DBNull.Value);
        cmd.ExecuteNonQuery();
    }

    static string ConstraintType(Tok k) => k.Text.ToUpperInvariant() switch { "PRIMARY" => "PK", "UNIQUE" => "UQ", "CHECK" => "C", "DEFAULT" => "D", _ => "F" };

    static readonly HashSet<string> TextTypes = new(StringComparer.OrdinalIgnoreCase)
        { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname", "uniqueidentifier", "xml" };

    void CreateTable(List<Tok> t, int at)
    {
        int open = t.FindIndex(at, x => x.IsOp("("));
        var name = TSql.Rewrite(t.GetRange(at, open - at), this).Last();
        var elements = new List<List<Tok>>();
        foreach (var e in TSql.Split(t, open + 1, TSql.Close(t, open)))
        {
            // T-SQL takes a table constraint after the last column without a comma: "... NOT NULL CONSTRAINT PK PRIMARY KEY (ID)"
            int k = IsConstraint(e) ? -1 : e.FindIndex(2, x => x.Is("CONSTRAINT") || x.Is("PRIMARY") || x.Is("UNIQUE") || x.Is("FOREIGN"));
            int list = k < 0 ? -1 : e.FindIndex(k, x => x.IsOp("(") || x.Is("DEFAULT") || x.Is("CHECK") || x.Is("REFERENCES"));
            if (list > 0 && e[list].IsOp("(") && e.Skip(k).Take(list - k).Any(x => x.Is("KEY") || x.Is("UNIQUE")))
            {
                elements.Add(e.Take(k).ToList());
                elements.Add(e.Skip(k).ToList());
            }
            else elements.Add(e);
        }
        // The identity column always becomes the table's INTEGER PRIMARY KEY AUTOINCREMENT,
        // whatever its declared type, and a PRIMARY KEY on other columns is kept as UNIQUE. In SQL
        // Server an identity column need not be the key and keeps its own type.
        var identity = elements.FirstOrDefault(e => !IsConstraint(e) && e.Any(x => x.Is("IDENTITY")));
        var defs = new List<string>();
        long seed = 1;
        foreach (var e in elements)
        {
            if (IsConstraint(e))
            {
                // An inline INDEX ix (...) in CREATE TABLE makes no index here, though SQL Server
                // builds it.
                if (e.Any(x => x.Is("INDEX")) && !e.Any(x => x.Is("KEY"))) continue;
                var c = Clean(e);
                int pk = c.FindIndex(x => x.Is("PRIMARY"));
                if (pk >= 0 && identity != null)
                {
                    var cols = c.Skip(pk + 2).Where(x => x.IsName && !x.Is("ASC") && !x.Is("DESC")).ToList();
                    if (cols.Count == 1 && cols[0].Text.Equals(identity[0].Text, StringComparison.OrdinalIgnoreCase)) continue;
                    c[pk] = new Tok(K.Word, "UNIQUE");
                    c.RemoveAt(pk + 1);
                }
                defs.Add(TSql.Emit(TSql.Rewrite(c, this)));
                continue;
            }
            if (e == identity)
            {
                int id = e.FindIndex(x => x.Is("IDENTITY"));
                // Only the seed is read, so IDENTITY(1, 10) still counts by 1, as AUTOINCREMENT
                // does; SQL Server adds the increment.
                if (id + 1 < e.Count && e[id + 1].IsOp("(")) seed = SqlType.ToLong(e[id + 2].Text);
            }
            defs.Add(ColumnDef(e, e == identity));
        }
        bool temp = name.Text.StartsWith('#') || name.Text.StartsWith('@');
        Sql($"CREATE {(temp ? "TEMP " : "")}TABLE {name} ({string.Join(", ", defs)})");
        if (!temp)
        {
            Created(name.Text, "U", false);
            for (int j = open; j + 2 < t.Count; j++)
                if (t[j].Is("CONSTRAINT")) Created(t[j + 1].Text, ConstraintType(t[j + 2]), false, name.Text);
        }
        foreach (var e in elements.Where(e => !temp && e.Count > 1 && e[1].Text.ToLowerInvariant() is "timestamp" or "rowversion")) RowVersion(name.Text, e[0].Text);
        if (identity != null && seed != 1)
        {
            using var cmd = Command("INSERT INTO sqlite_sequence (name, seq) VALUES (@__t, @__s)");
            cmd.Parameters.AddWithValue("@__t", name.Text);
            cmd.Parameters.AddWithValue("@__s", seed - 1);
            cmd.ExecuteNonQuery();
        }
        Done(0, 0, 0);
    }

    /// <summary>A timestamp (rowversion) column takes a number from a counter of the database at each insert and update.</summary>
    void RowVersion(string table, string column)
    {
        // The row version is an integer from this counter, where SQL Server's rowversion is
        // binary(8). As in SQL Server, one counter serves every table of the database.
        Sql("CREATE TABLE IF NOT EXISTS __rowversion (v INTEGER); INSERT INTO __rowversion SELECT 0 WHERE NOT EXISTS (SELECT 1 FROM __rowversion)");
        var next = $"BEGIN UPDATE __rowversion SET v = v + 1; UPDATE \"{table}\" SET \"{column}\" = (SELECT v FROM __rowversion) WHERE rowid = NEW.rowid; END";
        Sql($"CREATE TRIGGER \"__rv_{table}_i\" AFTER INSERT ON \"{table}\" {next}");
        Sql($"CREATE TRIGGER \"__rv_{table}_u\" AFTER UPDATE ON \"{table}\" WHEN NEW.\"{column}\" IS OLD.\"{column}\" {next}");
    }

    static bool IsConstraint(List<Tok> e) =>
        e.Count > 0 && (e[0].Is("CONSTRAINT") || e[0].Is("PRIMARY") || e[0].Is("UNIQUE") || e[0].Is("FOREIGN") || e[0].Is("CHECK") || e[0].Is("INDEX"));

    /// <summary>Drops what only steers SQL Server's storage: CLUSTERED, WITH (...), ON [PRIMARY], ROWGUIDCOL ...</summary>
    static List<Tok> Clean(List<Tok> e)
    {
        var r = new List<Tok>();
        for (int i = 0; i < e.Count; i++)
        {
            var k = e[i];
            if (k.Is("CLUSTERED") || k.Is("NONCLUSTERED") || k.Is("ROWGUIDCOL") || k.Is("SPARSE") || k.Is("PERSISTED")) continue;
            if (k.Is("NOT") && i + 2 < e.Count && e[i + 1].Is("FOR") && e[i + 2].Is("REPLICATION")) { i += 2; continue; }
            if (k.Is("WITH") && i + 1 < e.Count && e[i + 1].IsOp("(")) { i = TSql.Close(e, i + 1); continue; }
            if ((k.Is("ON") || k.Is("TEXTIMAGE_ON")) && i + 1 < e.Count && e[i + 1].Text.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
            r.Add(k);
        }
        return r;
    }

    string ColumnDef(List<Tok> e, bool identity)
    {
        var c = Clean(e);
        var name = c[0];
        if (c.Count > 1 && c[1].Is("AS")) return TSql.Emit(TSql.Rewrite(c, this)); // computed column
        int i = 2;
        while (i + 1 < c.Count && c[i].IsName && !IsColumnWord(c[i])) i++; // "double precision"
        if (i < c.Count && c[i].IsOp("(")) i = TSql.Close(c, i) + 1;
        // The length in the type (varchar(20), or varchar(max) turned into -1) is kept only as
        // text. SQLite does not enforce it, so a longer value is stored whole, where SQL Server
        // raises a truncation error.
        var type = string.Join(" ", c.Skip(1).Take(i - 1).Select(x => x.Kind == K.Quoted ? x.Text : x.ToString())).Replace("max", "-1", StringComparison.OrdinalIgnoreCase);
        var typeName = c[1].Text;
        var rest = new List<Tok>();
        // Text columns compare with SQLite's NOCASE, which folds only ASCII letters, so É and é
        // differ here though SQL Server's case-insensitive collations match them; a _CS collation
        // gives BINARY. The database's collation (CollationOf) plays no part, unlike SQL Server,
        // where a column without COLLATE takes the database default.
        string collate = TextTypes.Contains(typeName) ? "NOCASE" : null;
        for (; i < c.Count; i++)
        {
            var k = c[i];
            if (k.Is("IDENTITY")) { if (i + 1 < c.Count && c[i + 1].IsOp("(")) i = TSql.Close(c, i + 1); continue; }
            if (k.Is("COLLATE")) { collate = c[++i].Text.Contains("_CS", StringComparison.OrdinalIgnoreCase) ? "BINARY" : "NOCASE"; continue; }
            if (identity && k.Is("PRIMARY")) { i++; continue; }
            if (k.Is("DEFAULT") && i + 2 < c.Count && c[i + 1].Kind == K.Word && c[i + 2].IsOp("("))
            {
                int close = TSql.Close(c, i + 2);
                rest.Add(k);
                rest.Add(new Tok(K.Op, "("));
                rest.AddRange(c.GetRange(i + 1, close - i));
                rest.Add(new Tok(K.Op, ")"));
                i = close;
                continue;
            }
            rest.Add(k);
        }
        var def = identity ? $"{name} INTEGER PRIMARY KEY AUTOINCREMENT" : $"{name} {type}";
        if (!identity && collate != null) def += " COLLATE " + collate;
        return def + " " + TSql.Emit(TSql.Rewrite(rest, this));
    }

    static bool IsColumnWord(Tok k) =>
        k.Is("NOT") || k.Is("NULL") || k.Is("DEFAULT") || k.Is("IDENTITY") || k.Is("PRIMARY") || k.Is("UNIQUE") || k.Is("CONSTRAINT")
        || k.Is("REFERENCES") || k.Is("CHECK") || k.Is("COLLATE") || k.Is("ROWGUIDCOL") || k.Is("FOREIGN") || k.Is("SPARSE");

    void CreateIndex(List<Tok> t)
    {
        var c = Clean(t);
        c.RemoveAll(x => x.Is("NONCLUSTERED") || x.Is("CLUSTERED"));
        int inc = c.FindIndex(x => x.Is("INCLUDE"));
        if (inc >= 0) c.RemoveRange(inc, TSql.Close(c, inc + 1) - inc + 1);
        Sql(TSql.Emit(TSql.Rewrite(c, this)));
        Done(0, 0, 0);
    }

    void AlterTable(List<Tok> t, int at)
    {
        int verb = at + 1;
        while (verb < t.Count && (t[verb].IsOp(".") || t[verb].IsName) && !t[verb].Is("ADD") && !t[verb].Is("DROP") && !t[verb].Is("ALTER")
               && !t[verb].Is("WITH") && !t[verb].Is("CHECK") && !t[verb].Is("NOCHECK")) verb++;
        var table = TSql.Emit(TSql.Rewrite(t.GetRange(at, verb - at), this));
        if (verb >= t.Count) return;
        if (t[verb].Is("ADD"))
        {
            foreach (var e in TSql.Split(t, verb + 1, t.Count))
            {
                if (IsConstraint(e)) continue;
                var def = ColumnDef(e, false);
                // SQLite adds a column only with a constant default. A constant is taken as its value; a call
                // (GETDATE(), NEWID(), a function) fills the rows there are, and a trigger fills the rows to come.
                var m = Regex.Match(def, @"DEFAULT \((.*)\)");
                bool call = m.Success && Regex.IsMatch(m.Groups[1].Value, @"[A-Za-z_""]\s*\(");
                if (m.Success && !call) def = def.Replace(m.Value, "DEFAULT " + Literal(Scalar(TSql.Tokenize(m.Groups[1].Value))));
                // For a non-constant default the NOT NULL is removed, so the new column accepts
                // NULL where SQL Server would refuse it. The trigger below also overwrites an
                // explicit NULL in a later insert with the default, which SQL Server would keep
                // or, for NOT NULL, refuse.
                if (call) def = def.Replace(m.Value, "").Replace("NOT NULL", "");
                Sql($"ALTER TABLE {table} ADD COLUMN {def}");
                if (call)
                {
                    var column = TSql.Tokenize(def)[0];
                    var name = TSql.Rewrite(t.GetRange(at, verb - at), this).Last().Text;
                    Sql($"UPDATE {table} SET {column} = ({m.Groups[1].Value})");
                    Sql($"CREATE TRIGGER \"__rv_{name}_{column.Text}\" AFTER INSERT ON {table} WHEN NEW.{column} IS NULL "
                        + $"BEGIN UPDATE {table} SET {column} = ({m.Groups[1].Value}) WHERE rowid = NEW.rowid; END");
                }
                if (e.Count > 1 && e[1].Text.ToLowerInvariant() is "timestamp" or "rowversion") RowVersion(TSql.Rewrite(t.GetRange(at, verb - at), this).Last().Text, e[0].Text);
            }
        }
        else if (t[verb].Is("DROP") && verb + 1 < t.Count && t[verb + 1].Is("COLUMN"))
        {
            foreach (var col in TSql.Split(t, verb + 2, t.Count)) Sql($"ALTER TABLE {table} DROP COLUMN {TSql.Emit(col)}");
        }
        // Constraints (ADD CONSTRAINT, CHECK, NOCHECK, DROP CONSTRAINT) and ALTER COLUMN change nothing here but the named
        // constraints that sys.objects lists.
        var tableName = TSql.Rewrite(t.GetRange(at, verb - at), this).Last().Text;
        for (int j = verb + 1; j + 1 < t.Count; j++)
        {
            if (!t[j].Is("CONSTRAINT") || t[j - 1].Is("CHECK") || t[j - 1].Is("NOCHECK")) continue;
            if (t[j - 1].Is("DROP"))
            {
                using var cmd = Command("DELETE FROM __objects WHERE name = @__n AND parent = @__p");
                cmd.Parameters.AddWithValue("@__n", t[j + 1].Text);
                cmd.Parameters.AddWithValue("@__p", tableName);
                cmd.ExecuteNonQuery();
            }
            else if (j + 2 < t.Count) Created(t[j + 1].Text, ConstraintType(t[j + 2]), false, tableName);
        }
        Done(0, 0, 0);
    }

    static string Literal(object v) => v switch
    {
        null => "NULL",
        string s => "'" + s.Replace("'", "''") + "'",
        byte[] b => "X'" + Convert.ToHexString(b) + "'",
        _ => SqlType.ToText(v),
    };
}

// Stand-in for Microsoft SQL Server: reads T-SQL into tokens and statements, and rewrites it for SQLite.
using System.Text;

namespace SqlServer;

enum K { Word, Quoted, Str, Num, Var, Op }

sealed class Tok
{
    public K Kind;
    public string Text;
    public Tok(K kind, string text) { Kind = kind; Text = text; }
    public bool Is(string word) => Kind == K.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string op) => Kind == K.Op && Text == op;
    public bool IsName => Kind == K.Word || Kind == K.Quoted;
    public override string ToString() => Kind switch
    {
        K.Quoted => "\"" + Text.Replace("\"", "\"\"") + "\"",
        K.Str => "'" + Text.Replace("'", "''") + "'",
        K.Var => Text.ToLowerInvariant(),
        _ => Text,
    };
}

/// <summary>Statements of a batch: a plain statement, IF ... [ELSE ...], BEGIN ... END.</summary>
abstract class Node { }
sealed class Simple : Node { public List<Tok> T; }
sealed class IfNode : Node { public List<Tok> Cond; public Node Then, Else; }
sealed class Block : Node { public List<Node> Body = new(); }
sealed class WhileNode : Node { public List<Tok> Cond; public Node Body; }

static class TSql
{
    public static List<Tok> Tokenize(string s)
    {
        var list = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                int depth = 0;
                do
                {
                    if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { depth++; i += 2; }
                    else if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { depth--; i += 2; }
                    else i++;
                } while (depth > 0 && i < n);
                continue;
            }
            // The N prefix is dropped, so N'abc' and 'abc' become the same string token. SQL
            // Server types 'abc' as varchar and only N'abc' as nvarchar.
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
            // Text in double quotes is always read as a name here. SQL Server reads "..." as a
            // string literal when SET QUOTED_IDENTIFIER is OFF.
            if (c == '\'' || c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : c;
                var sb = new StringBuilder();
                i++;
                while (i < n)
                {
                    if (s[i] == close)
                    {
                        if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
                        i++;
                        break;
                    }
                    sb.Append(s[i++]);
                }
                // SQL Server compares names without their trailing spaces: [Name ] is [Name].
                list.Add(new Tok(c == '\'' ? K.Str : K.Quoted, c == '[' ? sb.ToString().TrimEnd() : sb.ToString()));
                continue;
            }
            int st = i;
            if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
            {
                i += 2;
                while (i < n && Uri.IsHexDigit(s[i])) i++;
                // eight bytes are a rowversion, which the stand-in keeps as a number
                list.Add(new Tok(K.Num, i - st == 18 ? s.Substring(st, i - st) : "X'" + s.Substring(st + 2, i - st - 2) + "'"));
                continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E'))
                {
                    i++;
                    if (i < n && (s[i] == '+' || s[i] == '-')) i++;
                    while (i < n && char.IsDigit(s[i])) i++;
                }
                list.Add(new Tok(K.Num, s.Substring(st, i - st)));
                continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
            {
                i++;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '@' || s[i] == '$')) i++;
                var w = s.Substring(st, i - st);
                list.Add(new Tok(c == '@' ? K.Var : c == '#' ? K.Quoted : K.Word, w));
                continue;
            }
            string two = i + 1 < n ? s.Substring(i, 2) : "";
            // SQL Server also has the compound operators %=, &=, |= and ^=. This list lacks them,
            // so each of those is tokenized here as two single-character operators.
            if (two is "<=" or ">=" or "<>" or "!=" or "!<" or "!>" or "||" or "+=" or "-=" or "*=" or "/=")
            {
                list.Add(new Tok(K.Op, two == "!<" ? ">=" : two == "!>" ? "<=" : two));
                i += 2;
                continue;
            }
            list.Add(new Tok(K.Op, c.ToString()));
            i++;
        }
        return list;
    }

    public static string Emit(IEnumerable<Tok> t) => string.Join(" ", t);

    /// <summary>Index of the parenthesis that closes the one at <paramref name="open"/>.</summary>
    public static int Close(List<Tok> t, int open)
    {
        int depth = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].IsOp("(")) depth++;
            else if (t[i].IsOp(")") && --depth == 0) return i;
        }
        throw new SqlError(102, "Incorrect syntax: missing ')'.");
    }

    /// <summary>Splits t[from..to) at the commas outside parentheses.</summary>
    public static List<List<Tok>> Split(List<Tok> t, int from, int to)
    {
        var parts = new List<List<Tok>>();
        var cur = new List<Tok>();
        int depth = 0;
        for (int i = from; i < to; i++)
        {
            if (t[i].IsOp("(")) depth++;
            else if (t[i].IsOp(")")) depth--;
            if (depth == 0 && t[i].IsOp(",")) { parts.Add(cur); cur = new List<Tok>(); continue; }
            cur.Add(t[i]);
        }
        if (cur.Count > 0 || parts.Count > 0) parts.Add(cur);
        return parts;
    }

    // ---- statements ----

    static readonly HashSet<string> Starts = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "SET", "IF", "ELSE", "BEGIN", "END",
        "COMMIT", "ROLLBACK", "SAVE", "USE", "DECLARE", "EXEC", "EXECUTE", "PRINT", "RETURN", "TRUNCATE",
        "WITH", "RAISERROR", "THROW", "GO", "MERGE", "WHILE", "BREAK", "CONTINUE", "DISABLE", "ENABLE", "OPEN", "FETCH", "CLOSE", "DEALLOCATE",
        "BACKUP", "RESTORE", "KILL", "DBCC",
    };

    public static List<Node> Parse(List<Tok> t)
    {
        int p = 0;
        var list = new List<Node>();
        while (Skip(t, ref p)) list.Add(Statement(t, ref p));
        return list;
    }

    static bool Skip(List<Tok> t, ref int p)
    {
        while (p < t.Count && t[p].IsOp(";")) p++;
        return p < t.Count;
    }

    static Node Statement(List<Tok> t, ref int p)
    {
        var k = t[p];
        if (k.Is("IF"))
        {
            p++;
            var node = new IfNode { Cond = Collect(t, ref p, true) };
            if (!Skip(t, ref p)) throw new SqlError(102, "Incorrect syntax near 'IF'.");
            node.Then = Statement(t, ref p);
            if (Skip(t, ref p) && t[p].Is("ELSE")) { p++; Skip(t, ref p); node.Else = Statement(t, ref p); }
            return node;
        }
        if (k.Is("WHILE"))
        {
            p++;
            var node = new WhileNode { Cond = Collect(t, ref p, true) };
            if (!Skip(t, ref p)) throw new SqlError(102, "Incorrect syntax near 'WHILE'.");
            node.Body = Statement(t, ref p);
            return node;
        }
        if (k.Is("BEGIN") && !(p + 1 < t.Count && (t[p + 1].Is("TRAN") || t[p + 1].Is("TRANSACTION") || t[p + 1].Is("DISTRIBUTED"))))
        {
            p++;
            var block = new Block();
            while (Skip(t, ref p) && !t[p].Is("END")) block.Body.Add(Statement(t, ref p));
            p++;
            return block;
        }
        if ((k.Is("CREATE") || k.Is("ALTER")) && p + 1 < t.Count)
        {
            int q = p + 1;
            if (t[q].Is("OR") && q + 2 < t.Count) q += 2;
            // The procedure, view, trigger or function takes every token up to the batch's end, as
            // in SQL Server. Nothing here checks that it opens the batch, whereas SQL Server
            // rejects such a CREATE after another statement in the same batch (error 111).
            if (t[q].Is("PROC") || t[q].Is("PROCEDURE") || t[q].Is("VIEW") || t[q].Is("TRIGGER") || t[q].Is("FUNCTION"))
            {
                var rest = t.GetRange(p, t.Count - p);
                p = t.Count;
                return new Simple { T = rest };
            }
        }
        // SQL Server requires a MERGE to end with a semicolon. It also raises an error when one
        // target row is matched by more than one source row. This stub checks neither and turns
        // the MERGE into separate statements.
        if (k.Is("MERGE")) return Merge(Collect(t, ref p, false));
        return new Simple { T = Collect(t, ref p, false) };
    }

    /// <summary>
    /// MERGE [INTO] target [AS] t USING source [AS] s ON cond WHEN ... as the statements that do
    /// the same, in SQL Server's order: the matched rows updated or deleted, the target rows the
    /// source does not match, then the source rows the target does not match inserted.
    /// </summary>
    static Node Merge(List<Tok> t)
    {
        int i = t.Count > 1 && t[1].Is("INTO") ? 2 : 1;
        int usingAt = TopLevel(t, i, "USING"), onAt = TopLevel(t, usingAt + 1, "ON"), whenAt = TopLevel(t, onAt + 1, "WHEN");
        if (usingAt < 0 || onAt < 0 || whenAt < 0) throw new SqlError(102, "Incorrect syntax near 'MERGE'.");
        var (target, ta) = Aliased(t.GetRange(i, usingAt - i));
        var (source, sa) = Aliased(t.GetRange(usingAt + 1, onAt - usingAt - 1));
        var cond = t.GetRange(onAt + 1, whenAt - onAt - 1);
        List<Tok> L(string sql) => Tokenize(sql);
        List<Tok> Paren(List<Tok> x) => L("(").Concat(x).Concat(L(")")).ToList();
        List<Tok> From(List<Tok> name, Tok alias) => name.Concat(L("AS")).Append(alias).ToList();
        List<Tok> NotIn(List<Tok> name, Tok alias) => L("NOT EXISTS").Concat(Paren(L("SELECT 1 FROM").Concat(From(name, alias)).Concat(L("WHERE")).Concat(Paren(cond)).ToList())).ToList();
        var matched = new List<List<Tok>>(); var bySource = new List<List<Tok>>(); var insert = new List<List<Tok>>();
        var clauses = new List<List<Tok>>();
        for (int w = whenAt; w >= 0;)
        {
            int next = TopLevel(t, w + 1, "WHEN");
            clauses.Add(t.GetRange(w + 1, (next < 0 ? t.Count : next) - w - 1));
            w = next;
        }
        foreach (var c in clauses)
        {
            int then = TopLevel(c, 0, "THEN");
            var head = c.GetRange(0, then);
            var action = c.GetRange(then + 1, c.Count - then - 1);
            int and = TopLevel(head, 0, "AND");
            var extra = and < 0 ? new List<Tok>() : L("AND").Concat(Paren(head.GetRange(and + 1, head.Count - and - 1))).ToList();
            bool notMatched = head[0].Is("NOT"), bySrc = notMatched && head.Count > 3 && head[2].Is("BY") && head[3].Is("SOURCE");
            if (!notMatched || bySrc)
            {
                var join = bySrc ? From(target, ta).Concat(L("WHERE")).Concat(NotIn(source, sa)).Concat(extra).ToList()
                    : From(target, ta).Concat(L("INNER JOIN")).Concat(From(source, sa)).Concat(L("ON")).Concat(Paren(cond)).Concat(extra.Count > 0 ? L("WHERE 1 = 1").Concat(extra) : extra).ToList();
                var st = action[0].Is("DELETE") ? L("DELETE").Append(ta).Concat(L("FROM")).Concat(join).ToList()
                    : L("UPDATE").Append(ta).Concat(action.Skip(1)).Concat(L("FROM")).Concat(join).ToList();
                (bySrc ? bySource : matched).Add(st);
                continue;
            }
            int values = TopLevel(action, 0, "VALUES");
            var cols = action.GetRange(1, values - 1);
            var vals = action.GetRange(values + 2, action.Count - values - 3);
            insert.Add(L("INSERT INTO").Concat(target).Concat(cols).Concat(L("SELECT")).Concat(vals).Concat(L("FROM")).Concat(From(source, sa))
                .Concat(L("WHERE")).Concat(NotIn(target, ta)).Concat(extra).ToList());
        }
        var block = new Block();
        foreach (var st in matched.Concat(bySource).Concat(insert)) block.Body.Add(new Simple { T = st });
        return block;
    }

    /// <summary>A table or (query) with its alias, [AS] alias; the table's own name when there is none.</summary>
    static (List<Tok> Name, Tok Alias) Aliased(List<Tok> part)
    {
        if (part.Count >= 2 && part[^1].IsName && !part[^2].IsOp("."))
        {
            var name = part.GetRange(0, part.Count - (part[^2].Is("AS") ? 2 : 1));
            return (name, part[^1]);
        }
        return (part, part[^1]);
    }

    /// <summary>Takes the tokens of one statement: up to the next word that starts another one.</summary>
    static List<Tok> Collect(List<Tok> t, ref int p, bool condition)
    {
        var r = new List<Tok>();
        var first = condition ? "" : t[p].Text.ToUpperInvariant();
        bool source = false, set = false, main = false;
        int depth = 0, cases = 0;
        for (; p < t.Count; p++)
        {
            var k = t[p];
            if (k.IsOp("(")) depth++;
            else if (k.IsOp(")")) depth--;
            else if (k.IsOp(";") && depth == 0) break;
            if (depth == 0 && r.Count > 0 && k.Kind == K.Word)
            {
                var w = k.Text.ToUpperInvariant();
                var prev = r[^1].Kind == K.Word ? r[^1].Text.ToUpperInvariant() : "";
                if (w == "CASE") cases++;
                else if (w == "END" && cases > 0) { cases--; r.Add(k); continue; }
                if (cases == 0 && Starts.Contains(w))
                {
                    bool goOn = w switch
                    {
                        "SELECT" => prev is "UNION" or "ALL" or "EXCEPT" or "INTERSECT" or "AS" or "FOR"
                                    || (first == "INSERT" && !source) || (first == "WITH" && !main),
                        "INSERT" or "UPDATE" or "DELETE" => prev is "ON" or "THEN" || (first == "WITH" && !main),
                        "SET" => (first == "UPDATE" && !set) || first == "ALTER" || prev is "DELETE" or "UPDATE",
                        "IF" => prev is "TABLE" or "VIEW" or "PROC" or "PROCEDURE" or "INDEX" or "DATABASE" or "DROP",
                        "EXEC" or "EXECUTE" => first == "INSERT" && !source,
                        "WITH" => !(p + 2 < t.Count && t[p + 1].IsName && (t[p + 2].Is("AS") || t[p + 2].IsOp("("))),
                        "DROP" or "ALTER" => first == "ALTER",
                        "ROLLBACK" => first == "ALTER" && prev == "WITH", // ALTER DATABASE ... WITH ROLLBACK IMMEDIATE
                        _ => false,
                    };
                    if (!goOn) break;
                    if (w is "SELECT" or "EXEC" or "EXECUTE") source = true;
                    if (w == "SET") set = true;
                    if (first == "WITH" && w is "SELECT" or "INSERT" or "UPDATE" or "DELETE") main = true;
                }
                if (w is "VALUES" or "DEFAULT") source = true;
            }
            r.Add(k);
        }
        return r;
    }

    // ---- rewriting to SQLite ----

    static readonly HashSet<string> Hints = new(StringComparer.OrdinalIgnoreCase)
    {
        "NOLOCK", "READUNCOMMITTED", "UPDLOCK", "ROWLOCK", "HOLDLOCK", "READPAST", "TABLOCK", "TABLOCKX",
        "PAGLOCK", "NOWAIT", "XLOCK", "READCOMMITTED", "REPEATABLEREAD", "SERIALIZABLE", "INDEX", "FORCESEEK",
    };

    public const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
    const string UtcNow = "strftime('%Y-%m-%d %H:%M:%f','now')";

    /// <summary>Rewrites the tokens of an expression or a DML statement for SQLite.</summary>
    public static List<Tok> Rewrite(List<Tok> t, Session s)
    {
        t = XmlPath(OrderNames(Aliases(Names(t, s))));
        if (t.Count > 1 && t[0].Is("INSERT") && !t[1].Is("INTO")) t.Insert(1, new Tok(K.Word, "INTO"));
        if (t.Count > 1 && (t[0].Is("UPDATE") || t[0].Is("DELETE"))) t = JoinedDml(t);
        var o = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            if (k.Kind == K.Word && i + 1 < t.Count && t[i + 1].IsOp("("))
            {
                int c = Close(t, i + 1);
                var name = k.Text.ToUpperInvariant();
                switch (name)
                {
                    // Only the type and the expression are used; the optional third argument, the
                    // style, is dropped. CONVERT(varchar, d, 112) therefore gives the same text as
                    // with no style, where SQL Server formats the date as yyyymmdd.
                    case "CONVERT":
                    {
                        var a = Split(t, i + 2, c);
                        o.AddRange(Cast(Rewrite(a[1], s), a[0]));
                        i = c;
                        continue;
                    }
                    case "CAST":
                    {
                        var inner = t.GetRange(i + 2, c - i - 2);
                        int depth = 0, at = -1;
                        for (int j = 0; j < inner.Count && at < 0; j++)
                        {
                            if (inner[j].IsOp("(")) depth++;
                            else if (inner[j].IsOp(")")) depth--;
                            else if (depth == 0 && inner[j].Is("AS")) at = j;
                        }
                        o.AddRange(Cast(Rewrite(inner.GetRange(0, at), s), inner.GetRange(at + 1, inner.Count - at - 1)));
                        i = c;
                        continue;
                    }
                    case "OBJECT_ID":
                    {
                        var a = Split(t, i + 2, c);
                        var q = "( SELECT object_id FROM sys_objects WHERE name = objname ( " + Emit(Rewrite(a[0], s)) + " )"
                                + (a.Count > 1 ? " AND type = " + Emit(Rewrite(a[1], s)) : "") + " )";
                        o.AddRange(Tokenize(q));
                        i = c;
                        continue;
                    }
                    case "OBJECT_NAME":
                        o.AddRange(Tokenize("( SELECT objn.name FROM sys_objects objn WHERE objn.object_id = " + Emit(Rewrite(t.GetRange(i + 2, c - i - 2), s)) + " )"));
                        i = c;
                        continue;
                    // GETDATE and SYSDATETIME both give local time to the millisecond here, as
                    // text. SQL Server's SYSDATETIME returns a datetime2 with 100-nanosecond
                    // precision, and GETDATE returns a datetime rounded to 1/300 second.
                    case "GETDATE": case "SYSDATETIME":
                        o.Add(new Tok(K.Word, Now)); i = c; continue;
                    case "GETUTCDATE": case "SYSUTCDATETIME":
                        o.Add(new Tok(K.Word, UtcNow)); i = c; continue;
                    // Before a table's first row this gives 1, whatever seed the table was
                    // declared with. SQL Server gives the declared seed.
                    case "IDENT_CURRENT":
                        // the last identity value of the table, or the seed 1 before its first row; the name in any case
                        o.AddRange(Tokenize("( SELECT ifnull(q.seq, 1) FROM main.sqlite_master m LEFT JOIN main.sqlite_sequence q ON q.name = m.name COLLATE NOCASE "
                                            + "WHERE m.type = 'table' AND m.sql LIKE '%AUTOINCREMENT%' AND m.name = objname ( " + Emit(Rewrite(t.GetRange(i + 2, c - i - 2), s)) + " ) COLLATE NOCASE )"));
                        i = c;
                        continue;
                    case "DATEADD": case "DATEDIFF": case "DATEPART": case "DATENAME":
                        // the date part is a word in T-SQL and a string for the functions that the session adds to SQLite
                        o.Add(k);
                        o.Add(t[i + 1]);
                        o.Add(new Tok(K.Str, t[i + 2].Text));
                        i += 2;
                        continue;
                    case "OBJECTPROPERTY":
                    {
                        var a = Split(t, i + 2, c);
                        o.AddRange(Tokenize("( SELECT CASE lower(" + Emit(Rewrite(a[1], s)) + ") WHEN 'tablehasidentity' THEN sql LIKE '%AUTOINCREMENT%' "
                                            + "WHEN 'isusertable' THEN type = 'table' WHEN 'isview' THEN type = 'view' END FROM sqlite_master WHERE rowid = "
                                            + Emit(Rewrite(a[0], s)) + " )"));
                        i = c;
                        continue;
                    }
                    case "EXISTS" when i + 3 < t.Count && t[i + 2].IsOp("(") && t[i + 3].Is("SELECT") && Close(t, i + 2) + 1 == c:
                        // EXISTS ((SELECT ...))
                        t = t.Take(i + 1).Concat(t.GetRange(i + 2, Close(t, i + 2) - i - 1)).Concat(t.Skip(c + 1)).ToList();
                        break;
                    case "ISNULL": k = new Tok(K.Word, "ifnull"); break;
                    // SQLite's length counts trailing spaces, and for a blob it counts bytes. SQL
                    // Server's LEN leaves out trailing spaces, so LEN('ab  ') is 2 there and 4
                    // here.
                    case "LEN": k = new Tok(K.Word, "length"); break;
                    // Only the first two arguments are used, so SQL Server's optional third
                    // argument, the start position, is ignored. instr also matches
                    // case-sensitively, where SQL Server's CHARINDEX compares by the collation,
                    // which can be case-insensitive.
                    case "CHARINDEX":
                    {
                        var a = Split(t, i + 2, c);
                        o.AddRange(Tokenize("instr(" + Emit(Rewrite(a[1], s)) + "," + Emit(Rewrite(a[0], s)) + ")"));
                        i = c;
                        continue;
                    }
                }
            }
            else if (k.Is("CURRENT_TIMESTAMP")) k = new Tok(K.Word, Now);
            else if (k.Is("CURRENT_USER") || k.Is("SESSION_USER")) k = new Tok(K.Word, "'dbo'");
            else if (k.IsOp(".") && i + 2 < t.Count && t[i + 2].IsOp("(") && (t[i + 1].Is("value") || t[i + 1].Is("query") || t[i + 1].Is("exist") || t[i + 1].Is("modify"))
                     && o.Count > 0 && o[^1].IsName)
            {
                // xml column methods: col.value('xpath', 'type'), col.query('xpath'), col.exist('xpath'), col.modify('xml dml') (SET col =
                // col.modify(...) from JoinedDml), which also takes the values of the sql:variable("@v") that the dml names, in order
                int start = o.Count - 1;
                while (start >= 2 && o[start - 1].IsOp(".") && o[start - 2].IsName) start -= 2;
                var column = o.GetRange(start, o.Count - start);
                o.RemoveRange(start, o.Count - start);
                int c = Close(t, i + 2);
                o.Add(new Tok(K.Word, "xml_" + t[i + 1].Text.ToLowerInvariant()));
                o.Add(new Tok(K.Op, "("));
                o.AddRange(column);
                o.Add(new Tok(K.Op, ","));
                var args = Rewrite(t.GetRange(i + 3, c - i - 3), s);
                o.AddRange(args);
                if (t[i + 1].Is("modify"))
                    foreach (var v in Session.XmlVariables(args[0].Text)) o.AddRange(new[] { new Tok(K.Op, ","), new Tok(K.Var, v) });
                o.Add(new Tok(K.Op, ")"));
                i = c;
                continue;
            }
            else if (k.Kind == K.Op && k.Text is "+=" or "-=" or "*=" or "/=" && o.Count > 0 && o[^1].IsName)
            {
                // UPDATE ... SET col += expr
                int end = i + 1, depth = 0;
                for (; end < t.Count; end++)
                {
                    if (t[end].IsOp("(")) depth++;
                    else if (t[end].IsOp(")")) depth--;
                    else if (depth == 0 && (t[end].IsOp(",") || t[end].Is("WHERE") || t[end].Is("FROM") || t[end].Is("OUTPUT"))) break;
                }
                o.AddRange(new[] { new Tok(K.Op, "="), o[^1], new Tok(K.Op, k.Text.Substring(0, 1)), new Tok(K.Op, "(") });
                o.AddRange(Rewrite(t.GetRange(i + 1, end - i - 1), s));
                o.Add(new Tok(K.Op, ")"));
                i = end - 1;
                continue;
            }
            else if (k.Is("OFFSET") && i + 2 < t.Count)
            {
                // OFFSET n ROWS [FETCH NEXT m ROWS ONLY] becomes LIMIT m OFFSET n
                int rows = t.FindIndex(i + 1, x => x.Is("ROWS") || x.Is("ROW"));
                if (rows > 0)
                {
                    var skip = Rewrite(t.GetRange(i + 1, rows - i - 1), s);
                    var take = new List<Tok> { new(K.Num, "-1") };
                    i = rows;
                    if (i + 2 < t.Count && t[i + 1].Is("FETCH"))
                    {
                        int end = t.FindIndex(i + 3, x => x.Is("ROWS") || x.Is("ROW"));
                        take = Rewrite(t.GetRange(i + 3, end - i - 3), s);
                        i = end + 1; // ONLY
                    }
                    o.Add(new Tok(K.Word, "LIMIT"));
                    o.AddRange(take);
                    o.Add(new Tok(K.Word, "OFFSET"));
                    o.AddRange(skip);
                    continue;
                }
            }
            else if (k.Kind == K.Var && k.Text.StartsWith("@@"))
            {
                // @@ERROR is always 0 here, where SQL Server gives the error number of the
                // statement before. @@VERSION is a fixed string rather than the server's build.
                var v = k.Text.ToUpperInvariant() switch
                {
                    "@@IDENTITY" => "identity_value()",
                    "@@ROWCOUNT" => "changes()",
                    "@@TRANCOUNT" => "trancount()",
                    "@@ERROR" => "0",
                    "@@FETCH_STATUS" => "fetch_status()",
                    "@@SPID" => "spid()",
                    "@@MAX_PRECISION" => "38",
                    "@@VERSION" => "'SQL Server stand-in 13.0.1601.5 on SQLite'",
                    "@@SERVERNAME" => "'" + Environment.MachineName + "'",
                    _ => throw new SqlError(137, $"Must declare the scalar variable \"{k.Text}\"."),
                };
                k = new Tok(K.Word, v);
            }
            o.Add(k);
        }
        return Top(Concatenation(o, s));
    }

    /// <summary>Drops schema and database prefixes and table hints; names the catalog views.</summary>
    static List<Tok> Names(List<Tok> t, Session s)
    {
        t = ApplyFunctions(Apply(t), s);
        var o = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            bool dot = i + 1 < t.Count && t[i + 1].IsOp(".");
            if (k.IsName && dot && i + 2 < t.Count)
            {
                var next = t[i + 2];
                if (k.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
                // db..table and db.dbo.table lose their database name and refer to a table of the
                // current database, and db.schema.table keeps only schema.table. SQL Server looks
                // the table up in the named database.
                if (next.IsOp(".")) { i += 2; continue; } // db..table
                if (i + 3 < t.Count && t[i + 3].IsOp(".") && next.IsName && !(i > 0 && t[i - 1].IsOp(".")) && !k.Text.Equals("sys", StringComparison.OrdinalIgnoreCase)) // not sys.objects.name
                {
                    // db.schema.table
                    i += 3;
                    if (!next.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase)) i -= 2;
                    continue;
                }
                var two = (k.Text + "." + next.Text).ToLowerInvariant();
                var view = two switch
                {
                    "information_schema.tables" => "information_schema_tables",
                    "information_schema.columns" => "information_schema_columns",
                    "information_schema.routines" => "information_schema_routines",
                    // the tables' primary keys (each under the name it was added with, else PK_<table>) and their columns;
                    // the stand-in keeps no foreign keys
                    "information_schema.table_constraints" => "information_schema_table_constraints",
                    "information_schema.key_column_usage" => "information_schema_key_column_usage",
                    "information_schema.referential_constraints" => "( SELECT '' AS CONSTRAINT_NAME, '' AS UNIQUE_CONSTRAINT_NAME WHERE 0 )",
                    "sys.objects" or "sys.all_objects" or "sys.sysobjects" => "sys_objects",
                    "sys.tables" => "sys_tables",
                    "sys.views" => "sys_views",
                    "sys.procedures" => "sys_procedures",
                    "sys.columns" => "sys_columns",
                    "sys.indexes" => "sys_indexes",
                    "sys.databases" or "sys.sysdatabases" => s.DatabasesView(),
                    "sys.sysprocesses" or "sys.dm_exec_sessions" => s.ProcessesView(),
                    "sys.filegroups" => Session.FilegroupsView(),
                    "sys.database_files" => s.DatabaseFilesView(),
                    "sys.computed_columns" => "( SELECT 0 AS object_id, '' AS name WHERE 0 )",
                    "sys.sql_modules" => "sys_sql_modules",
                    "sys.fn_helpcollations" => Session.CollationsView(),
                    _ => null,
                };
                if (view != null)
                {
                    o.Add(new Tok(K.Word, view));
                    i += 2;
                    if (two == "sys.fn_helpcollations" && i + 1 < t.Count && t[i + 1].IsOp("(")) i = Close(t, i + 1); // a function of no arguments
                    continue;
                }
            }
            if (k.Is("sysobjects")) { o.Add(new Tok(K.Word, "sys_objects")); continue; }
            if (k.Is("sysdatabases")) { o.Add(new Tok(K.Word, s.DatabasesView())); continue; }
            if (k.Kind == K.Quoted && i + 1 < t.Count && t[i + 1].IsOp("(") && s.IsFunction(k.Text)) { o.Add(new Tok(K.Word, k.Text)); continue; } // dbo.[f]()
            if (k.IsName && s.TriggerTable(k.Text) is { } captured) { o.Add(new Tok(K.Quoted, captured)); continue; }
            if (k.Is("sysprocesses") || k.Is("dm_exec_sessions")) { o.Add(new Tok(K.Word, s.ProcessesView())); continue; }
            if (k.Kind == K.Var && s.IsTableVariable(k.Text)) { o.Add(new Tok(K.Quoted, k.Text.ToLowerInvariant())); continue; }
            // Table hints such as NOLOCK, UPDLOCK or INDEX(...) are dropped here and in the bare
            // name(hint) form below. None of the locking, isolation or index choices they ask of
            // SQL Server take place.
            if (k.Is("WITH") && i + 2 < t.Count && t[i + 1].IsOp("(") && Hints.Contains(t[i + 2].Text)) { i = Close(t, i + 1); continue; }
            if (k.IsOp("(") && i + 2 < t.Count && i > 0 && t[i - 1].IsName && Hints.Contains(t[i + 1].Text) && t[i + 2].IsOp(")")) { i += 2; continue; }
            // OPTION (...) query hints are dropped unread. SQL Server applies them, for example
            // OPTION (RECOMPILE) or OPTION (MAXDOP 1).
            if (k.Is("OPTION") && i + 1 < t.Count && t[i + 1].IsOp("(")) { i = Close(t, i + 1); continue; }
            if (k.Is("IN") && i + 3 < t.Count && t[i + 1].IsOp("(") && t[i + 2].IsOp("(") && !t[i + 3].Is("SELECT") && Close(t, i + 2) + 1 == Close(t, i + 1))
            {
                // IN ((a, b)), as Dapper writes a list parameter inside parentheses
                t = t.Take(i + 2).Concat(t.GetRange(i + 3, Close(t, i + 2) - i - 3)).Concat(t.Skip(Close(t, i + 1))).ToList();
            }
            o.Add(k);
        }
        return o;
    }

    /// <summary>End of the SELECT list that starts at <paramref name="i"/>: FROM, INTO, WHERE ... or the closing parenthesis.</summary>
    public static int ListEnd(List<Tok> t, int i)
    {
        int depth = 0;
        for (; i < t.Count; i++)
        {
            if (t[i].IsOp("(")) depth++;
            else if (t[i].IsOp(")") && depth-- == 0) break;
            else if (depth == 0 && (t[i].Is("FROM") || t[i].Is("INTO") || t[i].Is("WHERE") || t[i].Is("GROUP") || t[i].Is("ORDER")
                                    || t[i].Is("UNION") || t[i].Is("HAVING") || t[i].Is("EXCEPT") || t[i].Is("INTERSECT") || t[i].Is("FOR"))) break;
        }
        return i;
    }

    static int TopLevel(List<Tok> t, int from, string word)
    {
        int depth = 0;
        for (int i = from; i < t.Count; i++)
        {
            if (t[i].IsOp("(")) depth++;
            else if (t[i].IsOp(")")) depth--;
            else if (depth == 0 && t[i].Is(word)) return i;
        }
        return -1;
    }

    /// <summary>The table that a name of a FROM clause stands for: itself, or the table it is the alias of; null when not there.</summary>
    static Tok TableOf(List<Tok> from, string name)
    {
        for (int i = 0; i < from.Count; i++)
        {
            if (!from[i].IsName || !(i == 0 || from[i - 1].Is("JOIN") || from[i - 1].IsOp(","))) continue;
            int a = i + 1 < from.Count && from[i + 1].Is("AS") ? i + 2 : i + 1;
            bool aliased = a < from.Count && from[a].IsName && !Join.Contains(from[a].Text);
            if (from[i].Text.Equals(name, StringComparison.OrdinalIgnoreCase) && !aliased) return from[i];
            if (aliased && from[a].Text.Equals(name, StringComparison.OrdinalIgnoreCase)) return from[i];
        }
        return null;
    }

    static readonly HashSet<string> Join = new(StringComparer.OrdinalIgnoreCase)
        { "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "JOIN", "ON", "WHERE", "GROUP", "ORDER", "OPTION" };

    /// <summary>
    /// T-SQL's DELETE t FROM ... JOIN ... and UPDATE t SET ... FROM ... JOIN ...: the rows are picked by rowid through
    /// the FROM clause, and each new value comes from it.
    /// </summary>
    static List<Tok> JoinedDml(List<Tok> t)
    {
        var rowid = new Tok(K.Word, "rowid");
        var dot = new Tok(K.Op, ".");
        if (t[0].Is("DELETE"))
        {
            int at = t[1].Is("FROM") ? 2 : 1;
            if (at + 1 >= t.Count || !t[at + 1].Is("FROM"))
                return at == 1 ? t.Take(1).Append(new Tok(K.Word, "FROM")).Concat(t.Skip(1)).ToList() : t;
            var target = t[at];
            var from = t.Skip(at + 2).ToList();
            var real = TableOf(from, target.Text) ?? target;
            return Tokenize($"DELETE FROM {real} WHERE rowid IN ( SELECT {target} . rowid FROM").Concat(from).Append(new Tok(K.Op, ")")).ToList();
        }
        int set = TopLevel(t, 1, "SET");
        if (set < 0) return t;
        int fromAt = TopLevel(t, set + 1, "FROM");
        int end = fromAt < 0 ? (TopLevel(t, set + 1, "WHERE") is var w && w >= 0 ? w : t.Count) : fromAt;
        var assigns = Split(t, set + 1, end);
        foreach (var a in assigns)
        {
            if (a.Count > 3 && a[1].IsOp(".") && a[2].Is("modify") && a[3].IsOp("(")) a.InsertRange(0, new[] { a[0], new Tok(K.Op, "=") }); // SET col.modify(...): col = col.modify(...)
            while (a.Count > 2 && a[1].IsOp(".")) a.RemoveRange(0, 2); // SET t.col = ...
        }
        var head = t.Take(set + 1).ToList();
        List<Tok> Assigned(Func<List<Tok>, IEnumerable<Tok>> value) =>
            assigns.SelectMany((a, i) => (i > 0 ? new[] { new Tok(K.Op, ",") } : Array.Empty<Tok>()).Append(a[0]).Append(a[1]).Concat(value(a.Skip(2).ToList()))).ToList();
        if (fromAt < 0) return head.Concat(Assigned(v => v)).Concat(t.Skip(end)).ToList();
        var rest = t.Skip(fromAt + 1).ToList();
        var targetName = t[set - 1];
        var table = TableOf(rest, targetName.Text);
        if (table == null) return head.Concat(Assigned(v => v)).Concat(t.Skip(fromAt)).ToList(); // SQLite's own UPDATE ... FROM
        int where = TopLevel(rest, 0, "WHERE");
        var fromPart = where < 0 ? rest : rest.Take(where).ToList();
        var cond = where < 0 ? new List<Tok>() : rest.Skip(where + 1).ToList();
        var u = new Tok(K.Quoted, "__u");
        var match = new List<Tok> { targetName, dot, rowid, new Tok(K.Op, "="), u, dot, rowid };
        var filter = cond.Count == 0 ? match : new[] { new Tok(K.Op, "(") }.Concat(cond).Append(new Tok(K.Op, ")")).Append(new Tok(K.Word, "AND")).Concat(match).ToList();
        var r = Tokenize($"UPDATE {table} AS \"__u\" SET").ToList();
        r.AddRange(Assigned(v => new[] { new Tok(K.Op, "("), new Tok(K.Word, "SELECT") }.Concat(v).Append(new Tok(K.Word, "FROM")).Concat(fromPart)
            .Append(new Tok(K.Word, "WHERE")).Concat(filter).Append(new Tok(K.Op, ")"))));
        r.AddRange(Tokenize($"WHERE \"__u\" . rowid IN ( SELECT {targetName} . rowid FROM"));
        r.AddRange(rest);
        r.Add(new Tok(K.Op, ")"));
        return r;
    }

    /// <summary>(SELECT x FROM ... [ORDER BY ...] FOR XML PATH('')) concatenates x over the rows: group_concat.</summary>
    static List<Tok> XmlPath(List<Tok> t)
    {
        for (int i = t.Count - 4; i > 0; i--)
        {
            if (!(t[i].Is("FOR") && t[i + 1].Is("XML") && t[i + 2].Is("PATH") && t[i + 3].IsOp("("))) continue;
            // The argument of PATH is never read, so PATH('row') gives the same concatenation as
            // PATH(''), where SQL Server wraps each row in a row element. Nor are &, < and > in
            // the values escaped, as SQL Server's FOR XML escapes them.
            int end = Close(t, i + 3) + 1;
            if (end + 1 < t.Count && t[end].IsOp(",") && t[end + 1].Is("TYPE")) end += 2;
            int sel = i - 1, depth = 0;
            for (; sel >= 0; sel--)
            {
                if (t[sel].IsOp(")")) depth++;
                else if (t[sel].IsOp("(") && depth-- == 0) break;
                else if (depth == 0 && t[sel].Is("SELECT")) break;
            }
            if (sel < 0 || !t[sel].Is("SELECT")) continue;
            int listEnd = ListEnd(t, sel + 1);
            var item = t.GetRange(sel + 1, listEnd - sel - 1);
            if (item.Count > 1 && item[^1].Kind == K.Quoted && item[^1].Text.EndsWith("()")) item.RemoveRange(item.Count - (item[^2].Is("AS") ? 2 : 1), item[^2].Is("AS") ? 2 : 1);
            else if (item.Count > 0 && item[^1].IsName && item.Take(item.Count - 1).All(x => x.IsName || x.IsOp(".")))
            {
                // a named column gives an element of its name for each row
                var tag = item[^1].Text;
                item = Tokenize($"'<{tag}>' ||").Concat(item).Concat(Tokenize($"|| '</{tag}>'")).ToList();
            }
            int order = TopLevel(t.GetRange(0, i), listEnd, "ORDER");
            var concat = new List<Tok> { new(K.Word, "group_concat"), new(K.Op, "(") };
            concat.AddRange(item);
            concat.Add(new Tok(K.Op, ","));
            concat.Add(new Tok(K.Str, ""));
            if (order >= 0) concat.AddRange(t.GetRange(order, i - order));
            concat.Add(new Tok(K.Op, ")"));
            var r = t.Take(sel + 1).Concat(concat).Concat(t.GetRange(listEnd, (order >= 0 ? order : i) - listEnd)).ToList();
            int close = r.Count;
            r.AddRange(t.Skip(end));
            // (...).value('.', 'nvarchar(max)') after FOR XML PATH(''), TYPE
            if (close + 2 < r.Count && r[close].IsOp(")") && r[close + 1].IsOp(".") && r[close + 2].Is("value") && r[close + 3].IsOp("("))
                r.RemoveRange(close + 1, Close(r, close + 3) - close);
            t = r;
        }
        return t;
    }

    /// <summary>SELECT name = expr becomes SELECT expr AS name.</summary>
    static List<Tok> Aliases(List<Tok> t)
    {
        for (int i = t.Count - 1; i >= 0; i--)
        {
            if (!t[i].Is("SELECT")) continue;
            int end = ListEnd(t, i + 1);
            var items = Split(t, i + 1, end);
            if (!items.Any(x => x.Count > 2 && x[0].IsName && x[1].IsOp("="))) continue;
            var list = new List<Tok>();
            foreach (var item in items)
            {
                if (list.Count > 0) list.Add(new Tok(K.Op, ","));
                if (item.Count > 2 && item[0].IsName && item[1].IsOp("="))
                {
                    list.AddRange(item.Skip(2));
                    list.Add(new Tok(K.Word, "AS"));
                    list.Add(new Tok(K.Quoted, item[0].Text));
                }
                else list.AddRange(item);
            }
            t = t.Take(i + 1).Concat(list).Concat(t.Skip(end)).ToList();
        }
        return t;
    }

    /// <summary>ORDER BY name takes the SELECT list's column x.name in T-SQL, where SQLite takes only an alias: that column gets AS name.</summary>
    static List<Tok> OrderNames(List<Tok> t)
    {
        for (int i = t.Count - 1; i >= 0; i--)
        {
            if (!t[i].Is("SELECT")) continue;
            int end = ListEnd(t, i + 1), order = -1, depth = 0, j = end;
            for (; j < t.Count && depth >= 0; j++)
            {
                if (t[j].IsOp("(")) depth++;
                else if (t[j].IsOp(")")) depth--;
                else if (depth == 0 && t[j].Is("ORDER") && order < 0) order = j;
            }
            if (order < 0) continue;
            var sorted = Enumerable.Range(order, j - order).Where(k => t[k].IsName && !t[k - 1].IsOp(".") && !(k + 1 < t.Count && t[k + 1].IsOp("."))).Select(k => t[k].Text).ToList();
            var list = new List<Tok>();
            foreach (var item in Split(t, i + 1, end))
            {
                if (list.Count > 0) list.Add(new Tok(K.Op, ","));
                list.AddRange(item);
                if (item.Count == 3 && item[0].IsName && item[1].IsOp(".") && item[2].IsName && sorted.Contains(item[2].Text, StringComparer.OrdinalIgnoreCase))
                    list.AddRange(new[] { new Tok(K.Word, "AS"), item[2] });
            }
            t = t.Take(i + 1).Concat(list).Concat(t.Skip(end)).ToList();
        }
        return t;
    }

    static readonly HashSet<string> StringFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "substr", "substring", "left", "right", "upper", "lower", "ltrim", "rtrim", "trim", "replace", "quotename", "str", "stuff",
        "replicate", "space", "char", "nchar", "concat", "format", "db_name", "host_name", "datename", "group_concat", "newid",
    };

    static readonly HashSet<string> ChainEnds = new(StringComparer.OrdinalIgnoreCase)
    {
        "AND", "OR", "NOT", "WHEN", "THEN", "ELSE", "END", "AS", "FROM", "WHERE", "SELECT", "ON", "IS", "LIKE", "IN", "BETWEEN",
        "SET", "VALUES", "CASE", "ORDER", "GROUP", "BY", "HAVING", "UNION", "LIMIT", "ESCAPE",
    };

    /// <summary>T-SQL's + joins strings: where an operand of a chain of + is a string, the chain uses ||.</summary>
    static List<Tok> Concatenation(List<Tok> o, Session s)
    {
        bool Text(int at, bool left)
        {
            if (at < 0 || at >= o.Count) return false;
            var k = o[at];
            if (k.Kind == K.Str) return true;
            if (k.Kind == K.Var) return s.VarType(k.Text)?.Tds == SqlType.NVARCHAR;
            if (left && k.IsOp(")"))
            {
                int depth = 0, open = at;
                for (; open >= 0; open--)
                {
                    if (o[open].IsOp(")")) depth++;
                    else if (o[open].IsOp("(") && --depth == 0) break;
                }
                if (open <= 0) return false;
                var f = o[open - 1];
                return f.IsName ? StringFunctions.Contains(f.Text) || (f.Is("CAST") && o[at - 1].Is("TEXT")) : Text(open + 1, false);
            }
            if (!left && k.IsOp("(")) return Text(at + 1, false);
            if (!left && k.IsName && at + 1 < o.Count && o[at + 1].IsOp("("))
                return StringFunctions.Contains(k.Text) || (k.Is("CAST") && o[Close(o, at + 1) - 1].Is("TEXT"));
            if (k.IsName && !ChainEnds.Contains(k.Text))
            {
                if (!left && at + 2 < o.Count && o[at + 1].IsOp(".")) k = o[at + 2];
                return s.ColumnType(s.Current, k.Text)?.Tds == SqlType.NVARCHAR;
            }
            return false;
        }
        for (int j = 0; j < o.Count; j++)
        {
            if (!o[j].IsOp("+") || !(Text(j - 1, true) || Text(j + 1, false))) continue;
            foreach (int step in new[] { -1, 1 })
            {
                for (int m = j, depth = 0; m >= 0 && m < o.Count; m += step)
                {
                    var k = o[m];
                    if (k.IsOp(step > 0 ? "(" : ")")) depth++;
                    else if (k.IsOp(step > 0 ? ")" : "(") && depth-- == 0) break;
                    else if (depth == 0 && (k.Kind == K.Op && k.Text is "," or "=" or "<" or ">" or "<=" or ">=" or "<>" or "!=" || k.Kind == K.Word && ChainEnds.Contains(k.Text))) break;
                    if (depth == 0 && k.IsOp("+")) o[m] = new Tok(K.Op, "||");
                }
            }
        }
        return o;
    }

    /// <summary>
    /// CROSS|OUTER APPLY x.nodes('path') [AS] T(N): a join with the nodes, kept as a JSON array of their xml, whose
    /// value T.N then stands for.
    /// </summary>
    static List<Tok> Apply(List<Tok> t)
    {
        for (int i = 1; i + 1 < t.Count; i++)
        {
            if (!t[i].Is("APPLY") || !(t[i - 1].Is("CROSS") || t[i - 1].Is("OUTER"))) continue;
            if (t[i + 1].IsOp("(") && i + 2 < t.Count && t[i + 2].Is("SELECT") && ApplyValues(ref t, i)) continue;
            int nodes = t.FindIndex(i, x => x.Is("nodes"));
            if (nodes < 0 || !t[nodes - 1].IsOp(".") || !t[nodes + 1].IsOp("(")) continue;
            int close = Close(t, nodes + 1), at = close + 1;
            if (at < t.Count && t[at].Is("AS")) at++;
            if (at + 3 >= t.Count || !t[at + 1].IsOp("(")) continue;
            var alias = t[at];
            var column = t[at + 2].Text;
            var join = new List<Tok> { new(K.Word, t[i - 1].Is("OUTER") ? "LEFT JOIN" : "JOIN"), new(K.Word, "json_each"), new(K.Op, "("), new(K.Word, "xml_nodes"), new(K.Op, "(") };
            join.AddRange(t.GetRange(i + 1, nodes - i - 2));
            join.Add(new Tok(K.Op, ","));
            join.AddRange(t.GetRange(nodes + 2, close - nodes - 2));
            join.AddRange(new[] { new Tok(K.Op, ")"), new Tok(K.Op, ")"), new Tok(K.Word, "AS"), alias });
            if (t[i - 1].Is("OUTER")) join.AddRange(Tokenize("ON 1 = 1"));
            t = t.Take(i - 1).Concat(join).Concat(t.Skip(Close(t, at + 1) + 1)).ToList();
            for (int j = 0; j + 2 < t.Count; j++)
                if (t[j].IsName && t[j].Text.Equals(alias.Text, StringComparison.OrdinalIgnoreCase) && t[j + 1].IsOp(".") && t[j + 2].IsName
                    && t[j + 2].Text.Equals(column, StringComparison.OrdinalIgnoreCase))
                    t[j + 2] = new Tok(K.Word, "value");
        }
        return t;
    }

    /// <summary>
    /// CROSS|OUTER APPLY f(args) [AS] T of an inline table-valued function: a join with the JSON array of the rows that
    /// f gives for each row (json_each), whose column T.c then stands for json_extract(T.value, '$.c').
    /// </summary>
    static List<Tok> ApplyFunctions(List<Tok> t, Session s)
    {
        for (int i = 1; i + 2 < t.Count; i++)
        {
            if (!t[i].Is("APPLY") || !(t[i - 1].Is("CROSS") || t[i - 1].Is("OUTER"))) continue;
            int f = i + 1;
            while (f + 2 < t.Count && t[f + 1].IsOp(".")) f += 2;
            if (!t[f].IsName || f + 1 >= t.Count || !t[f + 1].IsOp("(") || !s.IsTableFunction(t[f].Text)) continue;
            int close = Close(t, f + 1), at = close + 1;
            if (at < t.Count && t[at].Is("AS")) at++;
            if (at >= t.Count || !t[at].IsName) continue;
            var alias = t[at];
            var join = new List<Tok> { new(K.Word, t[i - 1].Is("OUTER") ? "LEFT JOIN" : "JOIN"), new(K.Word, "json_each"), new(K.Op, "("), new(K.Word, t[f].Text) };
            join.AddRange(t.GetRange(f + 1, close - f));
            join.AddRange(new[] { new Tok(K.Op, ")"), new Tok(K.Word, "AS"), alias });
            if (t[i - 1].Is("OUTER")) join.AddRange(Tokenize("ON 1 = 1"));
            t = t.Take(i - 1).Concat(join).Concat(t.Skip(at + 1)).ToList();
            for (int j = 0; j + 2 < t.Count; j++)
                if (t[j].IsName && t[j].Text.Equals(alias.Text, StringComparison.OrdinalIgnoreCase) && t[j + 1].IsOp(".") && t[j + 2].IsName
                    && !(j > 0 && t[j - 1].IsOp(".")))
                {
                    var column = t[j + 2].Text.Replace("'", "''");
                    t.RemoveRange(j, 3);
                    t.InsertRange(j, Tokenize($"json_extract({alias.Text}.value, '$.{column}')"));
                    j += 7;
                }
        }
        return t;
    }

    /// <summary>
    /// CROSS|OUTER APPLY (SELECT * FROM (VALUES (a1, b1), (a2, b2) ...) [AS] V(c1, c2)) [AS] X: a join with as
    /// many rows as there are values, numbered X.__v, and X.c1 ... the CASE over that number that picks the row's value.
    /// </summary>
    static bool ApplyValues(ref List<Tok> t, int i)
    {
        int close = Close(t, i + 1);
        var inner = t.GetRange(i + 2, close - i - 2);
        int j = inner.FindIndex(x => x.Is("VALUES"));
        if (j < 0) return false;
        var rows = new List<List<List<Tok>>>();
        for (j++; j < inner.Count && inner[j].IsOp("(");)
        {
            int c = Close(inner, j);
            rows.Add(Split(inner, j + 1, c));
            j = c + 1;
            if (j < inner.Count && inner[j].IsOp(",")) j++;
        }
        j++;
        if (j < inner.Count && inner[j].Is("AS")) j++;
        if (j + 1 >= inner.Count || !inner[j + 1].IsOp("(")) return false;
        var columns = Split(inner, j + 2, Close(inner, j + 1)).Select(o => o[0].Text).ToList();
        int at = close + 1;
        if (at < t.Count && t[at].Is("AS")) at++;
        if (at >= t.Count || !t[at].IsName) return false;
        var alias = t[at];
        var join = Tokenize((t[i - 1].Is("OUTER") ? "LEFT JOIN" : "JOIN") + " ( " + string.Join(" UNION ALL ", rows.Select((_, n) => $"SELECT {n + 1} AS \"__v\"")) + " ) AS").Append(alias).Concat(Tokenize("ON 1 = 1")).ToList();
        t = t.Take(i - 1).Concat(join).Concat(t.Skip(at + 1)).ToList();
        for (int k = 0; k + 2 < t.Count; k++)
        {
            if (!(t[k].IsName && t[k].Text.Equals(alias.Text, StringComparison.OrdinalIgnoreCase) && t[k + 1].IsOp(".") && t[k + 2].IsName)) continue;
            var name = t[k + 2].Text;
            int col = columns.FindIndex(o => o.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (col < 0) continue;
            var pick = Tokenize("( CASE").Append(alias).Concat(Tokenize(". \"__v\""));
            pick = rows.Select((r, n) => (r, n)).Aggregate(pick, (a, x) => a.Concat(Tokenize($"WHEN {x.n + 1} THEN")).Concat(x.r[col]));
            var replacement = pick.Concat(Tokenize("END )")).ToList();
            t = t.Take(k).Concat(replacement).Concat(t.Skip(k + 3)).ToList();
            k += replacement.Count - 1;
        }
        return true;
    }

    /// <summary>SELECT [DISTINCT] TOP n ... becomes SELECT [DISTINCT] ... LIMIT n.</summary>
    static List<Tok> Top(List<Tok> t)
    {
        for (int i = t.Count - 1; i >= 0; i--)
        {
            if (!t[i].Is("SELECT")) continue;
            int j = i + 1;
            if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) j++;
            if (j >= t.Count || !t[j].Is("TOP")) continue;
            int end = t[j + 1].IsOp("(") ? Close(t, j + 1) + 1 : j + 2;
            var count = t.GetRange(j + 1, end - j - 1);
            bool percent = end < t.Count && t[end].Is("PERCENT");
            if (percent) end++;
            // WITH TIES is dropped, so rows that tie with the last one on the ORDER BY are not
            // added, as SQL Server adds them.
            if (end + 1 < t.Count && t[end].Is("WITH") && t[end + 1].Is("TIES")) end += 2;
            t.RemoveRange(j, end - j);
            // TOP n PERCENT is removed with no LIMIT put in its place, so every row comes back,
            // where SQL Server returns only that share of them.
            if (percent) continue;
            int m = j, depth = 0;
            for (; m < t.Count; m++)
            {
                if (t[m].IsOp("(")) depth++;
                else if (t[m].IsOp(")") && depth-- == 0) break;
                else if (depth == 0 && (t[m].Is("UNION") || t[m].Is("EXCEPT") || t[m].Is("INTERSECT"))) break;
            }
            t.Insert(m, new Tok(K.Word, "LIMIT"));
            t.InsertRange(m + 1, count);
        }
        return t;
    }

    static IEnumerable<Tok> Cast(List<Tok> expr, List<Tok> type)
    {
        // CAST and CONVERT to a character type of no length give 30 characters.
        if (type.Count == 1 && System.Text.RegularExpressions.Regex.IsMatch(type[0].Text, "^n?(var)?char$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            type = Tokenize(type[0].Text + "(30)");
        var ty = SqlType.Parse(Emit(type.Select(x => x.Kind == K.Quoted ? new Tok(K.Word, x.Text) : x)));
        string e = Emit(expr);
        // DECIMAL and MONEY become a rounded REAL, an inexact binary float, where SQL Server keeps
        // exact decimal digits. A text that does not convert also differs: CAST('x' AS int) gives
        // SQLite's 0, and CAST('1.5' AS int) gives 1, where SQL Server raises a conversion error
        // for both.
        string r = ty?.Tds switch
        {
            SqlType.INTN or SqlType.BITN => $"CAST({e} AS INTEGER)",
            SqlType.FLTN => $"CAST({e} AS REAL)",
            SqlType.DECIMALN or SqlType.MONEYN => $"ROUND(CAST({e} AS REAL),{ty.Scale})",
            SqlType.DATEN => $"strftime('%Y-%m-%d 00:00:00.000',{e})",
            SqlType.DATETIMN or SqlType.DATETIME2N => $"strftime('%Y-%m-%d %H:%M:%f',{e})",
            SqlType.GUID => $"upper(CAST({e} AS TEXT))",
            SqlType.NVARCHAR when ty.Size > 0 => $"substr(CAST({e} AS TEXT),1,{ty.Size / 2})",
            SqlType.NVARCHAR => $"CAST({e} AS TEXT)",
            SqlType.VARBINARY => $"CAST({e} AS BLOB)",
            _ => e,
        };
        return Tokenize(r);
    }

    /// <summary>The name of each item of a SELECT list that is a column without an alias, as the list writes it.</summary>
    public static List<string> SelectNames(List<Tok> t)
    {
        if (t.Count == 0 || !t[0].Is("SELECT")) return null;
        int i = 1;
        if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
        if (i < t.Count && t[i].Is("TOP")) i = t[i + 1].IsOp("(") ? Close(t, i + 1) + 1 : i + 2;
        var names = new List<string>();
        foreach (var item in Split(t, i, ListEnd(t, i)))
        {
            if (item.Count == 0 || item[^1].IsOp("*")) return null;
            bool column = item.Count % 2 == 1 && item.Where((x, k) => k % 2 == 0 ? x.IsName : x.IsOp(".")).Count() == item.Count;
            names.Add(column ? item[^1].Text : null);
        }
        return names;
    }

    /// <summary>The items of a SELECT list.</summary>
    static List<List<Tok>> SelectItems(List<Tok> t)
    {
        if (t.Count == 0 || !t[0].Is("SELECT")) return null;
        int i = 1;
        if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
        if (i < t.Count && t[i].Is("TOP"))
        {
            i = t[i + 1].IsOp("(") ? Close(t, i + 1) + 1 : i + 2;
            if (i < t.Count && t[i].Is("PERCENT")) i++;
        }
        int end = i, depth = 0;
        for (; end < t.Count; end++)
        {
            if (t[end].IsOp("(")) depth++;
            else if (t[end].IsOp(")")) depth--;
            else if (depth == 0 && (t[end].Is("FROM") || t[end].Is("INTO") || t[end].Is("WHERE") || t[end].Is("GROUP")
                                    || t[end].Is("ORDER") || t[end].Is("UNION") || t[end].Is("HAVING"))) break;
        }
        return Split(t, i, end);
    }

    /// <summary>The type each item of a SELECT list gives, where the item is an expression with a known type.</summary>
    public static List<SqlType> SelectHints(List<Tok> t, Session s, bool columns = false)
    {
        if (SelectItems(t) is not { } items) return null;
        var hints = new List<SqlType>();
        foreach (var whole in items)
        {
            var item = whole;
            if (item.Count == 0 || item[^1].IsOp("*")) return null;
            var f = item[0];
            if (item.Count > 2 && f.IsName && item[1].IsOp("=")) f = (item = item.Skip(2).ToList())[0];
            SqlType h = null;
            if ((f.Is("CAST") || f.Is("CONVERT")) && item.Count > 2 && item[1].IsOp("("))
            {
                int c = Close(item, 1);
                if (f.Is("CONVERT")) h = SqlType.Parse(Emit(Split(item, 2, c)[0].Select(x => new Tok(K.Word, x.Text))));
                else
                {
                    int d = 0;
                    for (int j = 2; j < c; j++)
                    {
                        if (item[j].IsOp("(")) d++;
                        else if (item[j].IsOp(")")) d--;
                        else if (d == 0 && item[j].Is("AS")) { h = SqlType.Parse(Emit(item.GetRange(j + 1, c - j - 1).Select(x => new Tok(K.Word, x.Text)))); break; }
                    }
                }
            }
            else if (f.Is("SCOPE_IDENTITY") || f.Is("IDENT_CURRENT") || (f.Kind == K.Var && f.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))) h = SqlType.Parse("numeric(38,0)");
            else if (f.Is("COUNT") || f.Is("DATEDIFF") || f.Is("DATEPART") || f.Is("YEAR") || f.Is("MONTH") || f.Is("DAY")) h = SqlType.Parse("int");
            else if (f.Is("DATEADD")) h = SqlType.Parse("datetime");
            else if (f.Is("COUNT_BIG")) h = SqlType.Parse("bigint");
            else if (f.Is("GETDATE") || f.Is("GETUTCDATE") || f.Is("CURRENT_TIMESTAMP")) h = SqlType.Parse("datetime");
            else if (f.Is("SYSDATETIME") || f.Is("SYSUTCDATETIME")) h = SqlType.Parse("datetime2");
            else if (f.Is("NEWID")) h = SqlType.Parse("uniqueidentifier");
            else if ((f.Is("SUM") || f.Is("MIN") || f.Is("MAX") || f.Is("AVG") || f.Is("ISNULL") || f.Is("COALESCE")) && item.Count > 3
                     && item[1].IsOp("(") && item[2].IsName && (item[3].IsOp(")") || item[3].IsOp(",") || (item[3].IsOp(".") && item.Count > 5 && item[4].IsName)))
                h = s.ColumnType(t, item[3].IsOp(".") ? item[4].Text : item[2].Text);
            else if (item.Count > 5 && item.FindIndex(x => x.Is("value")) is var v && v > 1 && item[v - 1].IsOp(".") && item[v + 1].IsOp("(")
                     && item.Skip(v).LastOrDefault(x => x.Kind == K.Str) is { } xmlType)
                h = SqlType.Parse(xmlType.Text); // xml .value('path', 'type')
            else if (f.Kind == K.Var && (item.Count == 1 || item[1].Is("AS") || item[1].IsName)) h = s.VarType(f.Text);
            hints.Add(h ?? ExprType(t, Unaliased(item), s, columns));
        }
        int union = 1;
        for (int d = 0; union < t.Count && !(d == 0 && t[union].Is("UNION")); union++)
            d += t[union].IsOp("(") ? 1 : t[union].IsOp(")") ? -1 : 0;
        if (hints.Contains(null) && union + 1 < t.Count && SelectHints(t.Skip(t[union + 1].Is("ALL") ? union + 2 : union + 1).ToList(), s, columns) is { } next && next.Count == hints.Count)
            for (int k = 0; k < hints.Count; k++) hints[k] ??= next[k]; // a UNION column typed by a later SELECT where the first gives no type
        return hints;
    }

    /// <summary>An item of a SELECT list without its alias.</summary>
    static List<Tok> Unaliased(List<Tok> item) =>
        item.Count > 2 && item[^2].Is("AS") ? item.GetRange(0, item.Count - 2)
        : item.Count > 2 && item[0].IsName && item[1].IsOp("=") ? item.GetRange(2, item.Count - 2)
        : item.Count > 1 && item[^1].IsName && !item[^1].Is("END") && !item[^2].IsOp(".") ? item.GetRange(0, item.Count - 1) : item;

    /// <summary>
    /// The type SQL Server gives an expression that SQLite leaves untyped: a string literal, a CASE or ISNULL of
    /// strings, a concatenation with a string, a string function, arithmetic on typed operands, a column of a derived
    /// table (FROM (SELECT ...) A), and with columns, a table's column.
    /// </summary>
    static SqlType ExprType(List<Tok> t, List<Tok> e, Session s, bool columns)
    {
        if (e.Count == 0) return null;
        // Every string literal is typed nvarchar here, because the tokenizer drops the N prefix.
        // SQL Server types 'abc' as varchar(3) and only N'abc' as nvarchar(3).
        if (e.Count == 1 && e[0].Kind == K.Str) return SqlType.Parse("nvarchar(" + Math.Max(1, e[0].Text.Length) + ")");
        if (e[0].Is("CASE"))
        {
            for (int j = 1, d = 0, from = -1; j < e.Count; j++)
            {
                if (e[j].IsOp("(") || e[j].Is("CASE")) d++;
                else if (e[j].IsOp(")") || (e[j].Is("END") && d > 0)) d--;
                else if (d == 0 && (e[j].Is("WHEN") || e[j].Is("THEN") || e[j].Is("ELSE") || e[j].Is("END")))
                {
                    if (from > 0 && !e[j].Is("THEN") && ExprType(t, e.GetRange(from, j - from), s, columns) is { } branch) return branch;
                    from = e[j].Is("THEN") || e[j].Is("ELSE") ? j + 1 : -1;
                }
            }
            return null;
        }
        if (e.Count > 2 && e[1].IsOp("(") && Close(e, 1) == e.Count - 1)
        {
            if (e[0].Is("SUBSTRING") || e[0].Is("LEFT") || e[0].Is("RIGHT") || e[0].Is("LTRIM") || e[0].Is("RTRIM") || e[0].Is("UPPER")
                || e[0].Is("LOWER") || e[0].Is("REPLACE") || e[0].Is("STUFF") || e[0].Is("CONCAT")) return SqlType.Parse("nvarchar(4000)");
            if (e[0].Is("ISNULL") || e[0].Is("COALESCE"))
                return Split(e, 2, e.Count - 1).Select(a => ExprType(t, a, s, columns) ?? (a.Count == 1 && a[0].IsName ? s.ColumnType(t, a[0].Text) : null)).FirstOrDefault(x => x != null);
        }
        if (e.Any(x => x.Kind == K.Str) && e.Any(x => x.IsOp("+"))) return SqlType.Parse("nvarchar(4000)");
        var operands = new List<List<Tok>> { new() };
        for (int j = 0, d = 0; j < e.Count; j++)
        {
            d += e[j].IsOp("(") ? 1 : e[j].IsOp(")") ? -1 : 0;
            if (d == 0 && (e[j].IsOp("+") || e[j].IsOp("-") || e[j].IsOp("*") || e[j].IsOp("/"))) operands.Add(new());
            else operands[^1].Add(e[j]);
        }
        // NVARCHAR ranks above everything here. In SQL Server's data type precedence, character
        // types rank below numbers and dates, so an nvarchar column plus an int gives int there.
        if (operands.Count > 1) // arithmetic: the operand type of the highest precedence
            return operands.Where(o => o.Count > 0).Select(o => ExprType(t, o, s, true)).Where(x => x != null)
                .OrderByDescending(x => x.Tds switch { SqlType.NVARCHAR => 5, SqlType.DATETIMN => 4, SqlType.FLTN => 3, SqlType.DECIMALN or SqlType.MONEYN => 2, _ => 1 })
                .ThenByDescending(x => x.Size).FirstOrDefault();
        if (e.Count is 1 or 3 && e[^1].IsName && (e.Count == 1 || e[1].IsOp(".")))
            for (int k = 1; k + 1 < t.Count; k++)
            {
                if (!t[k].IsOp("(") || !t[k + 1].Is("SELECT") || !(t[k - 1].Is("FROM") || t[k - 1].Is("JOIN"))) continue;
                int c = Close(t, k);
                var alias = c + 1 < t.Count && t[c + 1].Is("AS") ? c + 2 : c + 1;
                if (alias >= t.Count || (e.Count == 3 && !string.Equals(t[alias].Text, e[0].Text, StringComparison.OrdinalIgnoreCase))) continue;
                var inner = t.GetRange(k + 1, c - k - 1);
                var names = SelectItems(inner)?.Select(x => Unaliased(x) is var u && u.Count == x.Count - 2 && !x[^2].Is("AS") ? x[0].Text : x[^1].Text).ToList();
                var index = names?.FindIndex(n => string.Equals(n, e[^1].Text, StringComparison.OrdinalIgnoreCase)) ?? -1;
                if (index >= 0 && SelectHints(inner, s, true) is { } types && index < types.Count) return types[index];
            }
        return columns && e.Count is 1 or 3 && e[^1].IsName && (e.Count == 1 || e[1].IsOp(".")) ? s.ColumnType(t, e[^1].Text) : null;
    }
}

// Stand-in for Microsoft SQL Server, which can't be had here: runs the T-SQL that the library and
// NHibernate's MsSql2008Dialect send on SQLite (Microsoft.Data.Sqlite), in memory. Variables, IF,
// BEGIN/END blocks and stored procedures are run here; each other statement is rewritten into
// SQLite's dialect and every answer is computed by SQLite from what was stored.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>One database: a shared in-memory SQLite database and the stored procedures.</summary>
    public sealed class SqlEngine : IDisposable
    {
        private readonly string name = "standin_" + Guid.NewGuid().ToString("N");
        private readonly SqliteConnection keeper;
        internal readonly object Gate = new object();
        internal readonly Dictionary<string, Procedure> Procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        public SqlEngine()
        {
            // An in-memory SQLite database lasts only while some connection to it stays open, so
            // this connection, held until Dispose, keeps the data alive; SQL Server keeps its
            // databases on disk.
            keeper = NewConnection();
        }

        internal SqliteConnection NewConnection()
        {
            var c = new SqliteConnection("Data Source=" + name + ";Mode=Memory;Cache=Shared");
            c.Open();
            c.CreateCollation("DTCMP", CompareDates);
            c.CreateFunction("getdate", () => SqlEngine.ToText(DateTime.Now), false);
            c.CreateFunction("tsql_right", (string s, long n) => s == null ? null : s.Length <= n ? s : s.Substring(s.Length - (int)n));
            // A negative count gives an empty string here, whereas SQL Server's REPLICATE returns
            // NULL.
            c.CreateFunction("replicate", (string s, long n) => s == null ? null : string.Concat(Enumerable.Repeat(s, (int)Math.Max(0, n))));
            return c;
        }

        /// <summary>Compares datetime text as dates, so '2024-01-02' equals '2024-01-02 00:00:00.000'.</summary>
        private static int CompareDates(string a, string b)
        {
            // Two texts that both parse as dates are compared as dates; anything else falls back
            // to ordinal text order, whereas SQL Server compares typed values.
            if (TryDate(a, out DateTime x) && TryDate(b, out DateTime y)) return x.CompareTo(y);
            return string.CompareOrdinal(a, b);
        }

        internal static bool TryDate(string s, out DateTime d)
        {
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }

        /// <summary>Runs a script of batches separated by GO lines; throws at the first error.</summary>
        public void LoadScript(string script)
        {
            using (var session = OpenSession())
            {
                foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    var w = new TokenWriter();
                    if (!session.ExecuteBatch(batch, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), w, false))
                        throw new InvalidOperationException("schema batch failed: " + session.LastError + "\n" + batch);
                }
            }
        }

        public SqlSession OpenSession() => new SqlSession(this);

        public void Dispose() => keeper.Dispose();

        internal static string ToText(object value)
        {
            switch (value)
            {
                case null: return null;
                case DBNull _: return null;
                case string s: return s;
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case bool b: return b ? "1" : "0";
                case double f: return f.ToString("R", CultureInfo.InvariantCulture);
                case float f: return f.ToString("R", CultureInfo.InvariantCulture);
                case byte[] bytes: return "0x" + Convert.ToHexString(bytes);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>A stored procedure: its parameters and parsed body.</summary>
    internal sealed class Procedure
    {
        public string Name;
        public List<(string Name, List<Tok> Default)> Parameters = new List<(string, List<Tok>)>();
        public List<Stmt> Body;
    }

    /// <summary>One client's connection to the database, with its transaction.</summary>
    public sealed class SqlSession : IDisposable
    {
        private static long transactions;
        private readonly SqlEngine engine;
        private readonly SqliteConnection conn;
        private bool inTransaction;
        private long transactionId;

        internal SqlSession(SqlEngine engine)
        {
            this.engine = engine;
            conn = engine.NewConnection();
        }

        public string LastError { get; private set; }
        public byte[] TransactionDescriptor => BitConverter.GetBytes(transactionId);

        public void Begin()
        {
            lock (engine.Gate)
            {
                if (inTransaction) throw new InvalidOperationException("a transaction is already open on this connection");
                Run("BEGIN");
                inTransaction = true;
                transactionId = System.Threading.Interlocked.Increment(ref transactions);
            }
        }

        public void Commit() { lock (engine.Gate) { if (inTransaction) Run("COMMIT"); inTransaction = false; } }

        public void Rollback() { lock (engine.Gate) { if (inTransaction) Run("ROLLBACK"); inTransaction = false; } }

        /// <summary>The client's reset of a pooled connection: an open transaction is rolled back.</summary>
        public void Reset() => Rollback();

        private void Run(string sql)
        {
            using (var cmd = conn.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }

        /// <summary>Runs a batch; false (and an ERROR token) when a statement fails, which ends the batch.</summary>
        public bool ExecuteBatch(string sql, Dictionary<string, object> variables, TokenWriter w, bool inProc)
        {
            // Every session of one engine takes this same lock, so batches and procedures run one
            // at a time, unlike SQL Server, which runs connections concurrently.
            lock (engine.Gate)
            {
                var ctx = new Context { Variables = Normalize(variables), Writer = w, InProc = inProc };
                try
                {
                    var parser = new Parser(Lexer.Tokenize(sql));
                    foreach (Stmt s in parser.ParseAll())
                        Exec(s, ctx);
                    CopyBack(ctx.Variables, variables);
                    return true;
                }
                catch (Exception e)
                {
                    // Any exception ends the whole batch here, whereas SQL Server carries on after
                    // statement-level errors such as a key violation.
                    Fail(e, w, inProc);
                    return false;
                }
            }
        }

        /// <summary>Runs a stored procedure by name with the RPC's parameters; OUTPUT values are left in variables.</summary>
        public bool ExecuteProcedure(string name, List<RpcParameter> parameters, Dictionary<string, object> variables, TokenWriter w)
        {
            lock (engine.Gate)
            {
                try
                {
                    string bare = name.Split('.').Last().Trim('[', ']');
                    if (!engine.Procedures.TryGetValue(bare, out Procedure proc))
                        throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
                    var ctx = new Context { Variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), Writer = w, InProc = true };
                    foreach (var p in proc.Parameters)
                        ctx.Variables[p.Name] = p.Default == null ? null : Scalar(p.Default, ctx);
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        string pname = parameters[i].Name.TrimStart('@');
                        if (pname.Length == 0 && i < proc.Parameters.Count) pname = proc.Parameters[i].Name;
                        ctx.Variables[pname] = parameters[i].Value;
                    }
                    foreach (Stmt s in proc.Body)
                        Exec(s, ctx);
                    CopyBack(ctx.Variables, variables);
                    return true;
                }
                catch (Exception e)
                {
                    Fail(e, w, true);
                    return false;
                }
            }
        }

        private void Fail(Exception e, TokenWriter w, bool inProc)
        {
            LastError = e.Message;
            w.Error(e.Message);
            if (!inProc) w.Done(0xFD, 0x0002 | 0x0001, 0, 0);
        }

        private static Dictionary<string, object> Normalize(Dictionary<string, object> source)
        {
            var d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var kv in source) d[kv.Key.TrimStart('@')] = kv.Value;
            return d;
        }

        private static void CopyBack(Dictionary<string, object> from, Dictionary<string, object> to)
        {
            if (ReferenceEquals(from, to)) return;
            foreach (var kv in from) to[kv.Key] = kv.Value;
        }

        private sealed class Context
        {
            public Dictionary<string, object> Variables;
            public TokenWriter Writer;
            public bool InProc;
        }

        /// <summary>Runs one statement.</summary>
        private void Exec(Stmt s, Context ctx)
        {
            switch (s)
            {
                case BlockStmt b:
                    foreach (Stmt inner in b.Body)
                        Exec(inner, ctx);
                    break;
                case IfStmt i:
                    var test = new List<Tok> { Tok.W("CASE"), Tok.W("WHEN") };
                    test.AddRange(i.Condition);
                    test.AddRange(new[] { Tok.W("THEN"), new Tok(TokKind.Num, "1"), Tok.W("ELSE"), new Tok(TokKind.Num, "0"), Tok.W("END") });
                    if (Convert.ToInt64(Scalar(test, ctx)) == 1) Exec(i.Then, ctx);
                    else if (i.Else != null) Exec(i.Else, ctx);
                    break;
                case DeclareStmt d:
                    foreach (var v in d.Variables)
                        ctx.Variables[v.Name] = v.Init == null ? null : Scalar(v.Init, ctx);
                    break;
                case SetStmt set:
                    ctx.Variables[set.Variable] = Scalar(set.Expression, ctx);
                    break;
                case CreateProcStmt p:
                    engine.Procedures[p.Procedure.Name] = p.Procedure;
                    break;
                case SqlStmt q:
                    ExecSql(q.Tokens, ctx);
                    break;
            }
        }

        private object Scalar(List<Tok> expression, Context ctx)
        {
            var tokens = new List<Tok> { Tok.W("SELECT") };
            tokens.AddRange(expression);
            using (var cmd = Command(tokens, ctx))
            {
                object v = cmd.ExecuteScalar();
                return v is DBNull ? null : v;
            }
        }

        private SqliteCommand Command(List<Tok> tokens, Context ctx)
        {
            var names = new List<string>();
            string sql = Translator.Translate(tokens, ctx.Variables, names);
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (string n in names.Distinct())
            {
                if (!ctx.Variables.TryGetValue(n, out object value))
                    throw new InvalidOperationException("Must declare the scalar variable \"@" + n + "\".");
                cmd.Parameters.AddWithValue("@" + n, ToSqlite(value));
            }
            return cmd;
        }

        private static object ToSqlite(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case DateTime d: return SqlEngine.ToText(d);
                case float f: return (double)f;
                case decimal m: return (double)m;
                case byte _: case short _: case int _: return Convert.ToInt64(value);
                default: return value;
            }
        }

        private void ExecSql(List<Tok> tokens, Context ctx)
        {
            string first = tokens[0].Upper;
            if (first == "CREATE")
            {
                string what = tokens.Count > 1 ? tokens[1].Upper : "";
                List<string> triggers = new List<string>();
                string ddl = what == "TABLE" ? Translator.CreateTable(tokens, out triggers) : Translator.Translate(tokens, ctx.Variables, new List<string>());
                using (var cmd = conn.CreateCommand()) { cmd.CommandText = ddl; cmd.ExecuteNonQuery(); }
                foreach (string t in triggers)
                        using (var cmd = conn.CreateCommand()) { cmd.CommandText = t; cmd.ExecuteNonQuery(); }
                return;
            }
            if (first == "SELECT" && tokens.Count > 2 && tokens[1].Kind == TokKind.Var && tokens[2].Text == "=")
            {
                AssignSelect(tokens, ctx);
                return;
            }
            byte done = ctx.InProc ? (byte)0xFF : (byte)0xFD;
            using (var cmd = Command(tokens, ctx))
            {
                if (first == "SELECT")
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        var rows = new List<object[]>();
                        var declared = new string[reader.FieldCount];
                        var names = new string[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++) names[i] = reader.GetName(i);
                        bool any = reader.Read();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            try { declared[i] = reader.GetDataTypeName(i); } catch (InvalidOperationException) { declared[i] = null; }
                        }
                        while (any)
                        {
                            var row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                            any = reader.Read();
                        }
                        var types = new ColumnType[names.Length];
                        for (int i = 0; i < types.Length; i++) types[i] = TypeOf(declared[i], rows, i);
                        foreach (var row in rows)
                            for (int i = 0; i < row.Length; i++) row[i] = Coerce(types[i], row[i]);
                        ctx.Writer.ColumnMetadata(names, types);
                        foreach (var row in rows) ctx.Writer.Row(types, row);
                        ctx.Writer.Done(done, 0x0010 | 0x0001, 0xC1, rows.Count);
                    }
                }
                else
                {
                    int count = cmd.ExecuteNonQuery();
                    int command = first == "INSERT" ? 0xC3 : first == "UPDATE" ? 0xC5 : first == "DELETE" ? 0xC4 : 0;
                    ctx.Writer.Done(done, command == 0 ? 0x0001 : 0x0011, command, command == 0 ? 0 : count);
                }
            }
        }

        /// <summary>SELECT @a = x, @b = y FROM ...: the variables take the last row's values.</summary>
        private void AssignSelect(List<Tok> tokens, Context ctx)
        {
            var targets = new List<string>();
            var select = new List<Tok> { tokens[0] };
            int depth = 0, i = 1;
            bool expectTarget = true;
            for (; i < tokens.Count; i++)
            {
                Tok t = tokens[i];
                if (t.Text == "(") depth++;
                if (t.Text == ")") depth--;
                if (depth == 0 && t.Upper == "FROM") break;
                if (expectTarget && t.Kind == TokKind.Var && i + 1 < tokens.Count && tokens[i + 1].Text == "=")
                {
                    targets.Add(t.Text.Substring(1));
                    i++;
                    expectTarget = false;
                    continue;
                }
                if (depth == 0 && t.Text == ",") expectTarget = true;
                select.Add(t);
            }
            select.AddRange(tokens.Skip(i));
            using (var cmd = Command(select, ctx))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                    for (int c = 0; c < targets.Count; c++)
                        ctx.Variables[targets[c]] = reader.IsDBNull(c) ? null : reader.GetValue(c);
            }
        }

        private static ColumnType TypeOf(string declared, List<object[]> rows, int column)
        {
            string d = (declared ?? "").ToLowerInvariant();
            var values = rows.Select(r => r[column]).Where(v => !(v is DBNull)).ToList();
            bool allIntegers = values.All(v => v is long);
            bool fitsInt = values.All(v => !(v is long l) || (l >= int.MinValue && l <= int.MaxValue));
            if (d.Contains("bigint")) return ColumnType.BigInt;
            if (d.Contains("int") && allIntegers) return fitsInt ? ColumnType.Int : ColumnType.BigInt;
            if (d == "bit" && allIntegers) return ColumnType.Bit;
            // Decimal, numeric and money columns go to the client as float here, whereas SQL
            // Server sends them with their declared type.
            if ((d.Contains("float") || d.Contains("real") || d.Contains("doub") || d.Contains("dec") || d.Contains("numeric") || d.Contains("money"))
                && values.All(v => v is long || v is double)) return ColumnType.Float;
            if (d.Contains("date") || d.Contains("time")) return ColumnType.DateTime;
            if (d.Contains("char") || d.Contains("text") || d.Contains("clob")) return ColumnType.Text;
            // A column whose declared type matches none of the checks above and that holds no
            // non-null value is reported as int.
            if (values.Count == 0) return ColumnType.Int;
            if (allIntegers) return fitsInt ? ColumnType.Int : ColumnType.BigInt;
            if (values.All(v => v is long || v is double)) return ColumnType.Float;
            return ColumnType.Text;
        }

        private static object Coerce(ColumnType type, object value)
        {
            if (value is DBNull) return null;
            if (type == ColumnType.DateTime)
                return value is string s && SqlEngine.TryDate(s, out DateTime d) ? (object)d : null;
            return value;
        }

        public void Dispose()
        {
            lock (engine.Gate)
            {
                if (inTransaction) Run("ROLLBACK");
                conn.Dispose();
            }
        }
    }
}

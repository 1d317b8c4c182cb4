// Stand-in for Microsoft SQL Server, which can't be had here: the T-SQL lexer, the parser of the
// statements the stand-in runs itself (DECLARE, SET, IF, BEGIN/END, CREATE PROCEDURE), and the
// rewriting of each other statement into SQLite's dialect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    internal enum TokKind { Word, Var, Str, Num, Op }

    internal sealed class Tok
    {
        public TokKind Kind;
        public string Text;
        public bool Space = true;

        public Tok(TokKind kind, string text) { Kind = kind; Text = text; }
        public static Tok W(string text) => new Tok(TokKind.Word, text);
        public string Upper => Kind == TokKind.Word ? Text.ToUpperInvariant() : Text;
        public override string ToString() => Text;
    }

    internal static class Lexer
    {
        public static List<Tok> Tokenize(string sql)
        {
            var tokens = new List<Tok>();
            int i = 0, n = sql.Length;
            bool space = false;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { space = true; i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; space = true; continue; }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*') { int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; space = true; continue; }
                int start = i;
                Tok t;
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    int s = i++;
                    while (i < n) { if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') i += 2; else break; } else i++; }
                    i++;
                    t = new Tok(TokKind.Str, sql.Substring(s, Math.Min(i, n) - s));
                }
                else if (c == '[') { i = sql.IndexOf(']', i) + 1; t = new Tok(TokKind.Word, sql.Substring(start, i - start)); }
                else if (c == '@')
                {
                    i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    t = new Tok(TokKind.Var, sql.Substring(start, i - start).ToLowerInvariant());
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+')) { i += 2; while (i < n && char.IsDigit(sql[i])) i++; }
                    t = new Tok(TokKind.Num, sql.Substring(start, i - start));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                    t = new Tok(TokKind.Word, sql.Substring(start, i - start));
                }
                else
                {
                    string two = i + 1 < n ? sql.Substring(i, 2) : "";
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" || two == "!<" || two == "!>") i += 2; else i++;
                    t = new Tok(TokKind.Op, sql.Substring(start, i - start));
                }
                t.Space = space;
                space = false;
                tokens.Add(t);
            }
            return tokens;
        }
    }

    internal abstract class Stmt { }
    internal sealed class SqlStmt : Stmt { public List<Tok> Tokens; }
    internal sealed class BlockStmt : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    internal sealed class IfStmt : Stmt { public List<Tok> Condition; public Stmt Then, Else; }
    internal sealed class DeclareStmt : Stmt { public List<(string Name, List<Tok> Init)> Variables = new List<(string, List<Tok>)>(); }
    internal sealed class SetStmt : Stmt { public string Variable; public List<Tok> Expression; }
    internal sealed class CreateProcStmt : Stmt { public Procedure Procedure; }

    /// <summary>Splits a batch into statements, as SQL Server does without semicolons.</summary>
    internal sealed class Parser
    {
        private static readonly HashSet<string> Starts = new HashSet<string>
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "BEGIN", "END", "ELSE", "CREATE",
        };
        private readonly List<Tok> t;
        private int pos;

        public Parser(List<Tok> tokens) { t = tokens; }

        private bool More => pos < t.Count;
        private string Peek => More ? t[pos].Upper : "";

        public List<Stmt> ParseAll()
        {
            var list = new List<Stmt>();
            while (true)
            {
                while (More && t[pos].Text == ";") pos++;
                if (!More) return list;
                list.Add(Statement());
            }
        }

        private Stmt Statement()
        {
            while (More && t[pos].Text == ";") pos++;
            string k = Peek;
            if (k == "BEGIN")
            {
                pos++;
                var block = new BlockStmt();
                while (true)
                {
                    while (More && t[pos].Text == ";") pos++;
                    if (!More) throw new InvalidOperationException("Incorrect syntax: BEGIN without END.");
                    if (Peek == "END") { pos++; return block; }
                    block.Body.Add(Statement());
                }
            }
            if (k == "IF")
            {
                pos++;
                var s = new IfStmt { Condition = Until() };
                s.Then = Statement();
                int save = pos;
                while (More && t[pos].Text == ";") pos++;
                if (Peek == "ELSE") { pos++; s.Else = Statement(); }
                else pos = save;
                return s;
            }
            if (k == "DECLARE")
            {
                pos++;
                var d = new DeclareStmt();
                foreach (var part in SplitTop(Until()))
                {
                    int eq = part.FindIndex(x => x.Text == "=");
                    d.Variables.Add((part[0].Text.Substring(1), eq < 0 ? null : part.Skip(eq + 1).ToList()));
                }
                return d;
            }
            if (k == "SET")
            {
                pos++;
                if (More && t[pos].Kind == TokKind.Var)
                {
                    string v = t[pos].Text.Substring(1);
                    pos += 2;
                    return new SetStmt { Variable = v, Expression = Until() };
                }
                // A SET of anything but a variable, such as SET NOCOUNT ON, is read and dropped as
                // an empty block, so session options have no effect here, unlike SQL Server.
                Until();
                return new BlockStmt();
            }
            if (k == "CREATE" && pos + 1 < t.Count && (t[pos + 1].Upper == "PROC" || t[pos + 1].Upper == "PROCEDURE"))
                return CreateProcedure();
            if (k == "CREATE" && pos + 1 < t.Count && t[pos + 1].Upper == "VIEW")
            {
                var rest = t.Skip(pos).ToList();
                pos = t.Count;
                return new SqlStmt { Tokens = rest };
            }
            return new SqlStmt { Tokens = Until() };
        }

        /// <summary>Tokens up to the end of the statement that starts at pos (for IF's condition: up to its first statement).</summary>
        private List<Tok> Until()
        {
            var list = new List<Tok>();
            int depth = 0, cases = 0;
            bool setSeen = false;
            while (More)
            {
                Tok x = t[pos];
                if (x.Text == "(") depth++;
                else if (x.Text == ")") depth--;
                else if (depth == 0 && x.Text == ";") break;
                else if (depth == 0 && x.Kind == TokKind.Word)
                {
                    string u = x.Upper;
                    if (u == "CASE") cases++;
                    else if (u == "END" && cases > 0) cases--;
                    else if (u == "ELSE" && cases > 0) { }
                    else if (list.Count == 0 || (u == "SELECT" && list[0].Upper == "INSERT")) { }
                    else if (u == "SET" && list[0].Upper == "UPDATE" && !setSeen) setSeen = true;
                    else if (Starts.Contains(u)) break;
                }
                list.Add(x);
                pos++;
            }
            return list;
        }

        internal static List<List<Tok>> SplitTop(List<Tok> tokens)
        {
            var parts = new List<List<Tok>> { new List<Tok>() };
            int depth = 0;
            foreach (Tok x in tokens)
            {
                if (x.Text == "(") depth++;
                if (x.Text == ")") depth--;
                if (depth == 0 && x.Text == ",") { parts.Add(new List<Tok>()); continue; }
                parts[parts.Count - 1].Add(x);
            }
            return parts.Where(p => p.Count > 0).ToList();
        }

        private Stmt CreateProcedure()
        {
            pos += 2;
            // The schema part of the name is dropped, so two procedures of the same name in
            // different schemas are one procedure here, where SQL Server keeps them apart.
            var proc = new Procedure { Name = t[pos++].Text.Split('.').Last().Trim('[', ']') };
            var header = new List<Tok>();
            while (More && Peek != "AS") header.Add(t[pos++]);
            pos++;
            if (header.Count > 0 && header[0].Text == "(" && header[header.Count - 1].Text == ")")
                header = header.Skip(1).Take(header.Count - 2).ToList();
            foreach (var part in SplitTop(header))
            {
                int eq = part.FindIndex(x => x.Text == "=");
                List<Tok> def = null;
                if (eq >= 0) def = part.Skip(eq + 1).Where(x => x.Upper != "OUTPUT" && x.Upper != "OUT").ToList();
                proc.Parameters.Add((part[0].Text.Substring(1), def));
            }
            proc.Body = ParseAll();
            return new CreateProcStmt { Procedure = proc };
        }
    }

    /// <summary>Rewrites one T-SQL statement into SQLite's dialect.</summary>
    internal static class Translator
    {
        public static string Translate(List<Tok> source, Dictionary<string, object> variables, List<string> parameters)
        {
            var t = source.Select(x => new Tok(x.Kind, x.Text) { Space = x.Space }).ToList();
            if (t.Count > 1 && t[0].Upper == "DELETE" && t[1].Upper != "FROM") t.Insert(1, Tok.W("FROM"));
            Top(t);
            NameColumns(t);
            for (int i = 0; i < t.Count; i++)
            {
                Tok x = t[i];
                bool call = i + 1 < t.Count && t[i + 1].Text == "(";
                if (x.Kind == TokKind.Word && call)
                {
                    switch (x.Upper)
                    {
                        case "ISNULL": x.Text = "IFNULL"; break;
                        case "SCOPE_IDENTITY": x.Text = "LAST_INSERT_ROWID"; break;
                        case "RIGHT": x.Text = "tsql_right"; break;
                        case "CONVERT": Convert(t, i); break;
                    }
                }
                else if (x.Kind == TokKind.Var) parameters.Add(x.Text.Substring(1));
            }
            // Only string literals, string variables and a few calls count as text, so two text
            // columns joined with + stay + and SQLite adds them as numbers, where SQL Server joins
            // them.
            for (int i = 1; i + 1 < t.Count; i++)
                if (t[i].Text == "+" && (LeftIsText(t, i - 1, variables) || RightIsText(t, i + 1, variables)))
                    t[i].Text = "||";
            var sb = new StringBuilder();
            foreach (Tok x in t)
            {
                if (sb.Length > 0 && (x.Space || (Glued(sb[sb.Length - 1]) && Glued(x.Text[0])))) sb.Append(' ');
                sb.Append(x.Text);
            }
            return sb.ToString();
        }

        private static readonly HashSet<string> TextFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "tsql_right", "replicate",
        };

        /// <summary>Whether the operand that ends at j is text, so that + joins strings.</summary>
        private static bool LeftIsText(List<Tok> t, int j, Dictionary<string, object> variables)
        {
            if (t[j].Text != ")") return IsText(t[j], variables);
            int depth = 0, k = j;
            for (; k >= 0; k--)
            {
                if (t[k].Text == ")") depth++;
                if (t[k].Text == "(" && --depth == 0) break;
            }
            return CallIsText(t, k - 1, j);
        }

        /// <summary>Whether the operand that starts at j is text.</summary>
        private static bool RightIsText(List<Tok> t, int j, Dictionary<string, object> variables)
        {
            if (j + 1 < t.Count && t[j].Kind == TokKind.Word && t[j + 1].Text == "(")
                return CallIsText(t, j, Match(t, j + 1));
            return IsText(t[j], variables);
        }

        private static bool CallIsText(List<Tok> t, int name, int close)
        {
            if (name < 0 || t[name].Kind != TokKind.Word) return false;
            if (TextFunctions.Contains(t[name].Text)) return true;
            return t[name].Upper == "CAST" && t[close - 1].Upper == "TEXT";
        }

        private static bool Glued(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '\'' || c == ']' || c == '[';

        private static bool IsText(Tok x, Dictionary<string, object> variables)
        {
            if (x.Kind == TokKind.Str) return true;
            return x.Kind == TokKind.Var && variables.TryGetValue(x.Text.Substring(1), out object v) && v is string;
        }

        /// <summary>SELECT TOP n / TOP (n) becomes LIMIT n at the end of that SELECT.</summary>
        private static void Top(List<Tok> t)
        {
            for (int i = t.Count - 1; i >= 0; i--)
            {
                if (t[i].Upper != "SELECT") continue;
                int k = i + 1;
                if (k >= t.Count || t[k].Upper != "TOP") continue;
                int end = k + 1;
                List<Tok> limit;
                if (t[end].Text == "(")
                {
                    int close = Match(t, end);
                    limit = t.GetRange(end + 1, close - end - 1);
                    end = close + 1;
                }
                else { limit = new List<Tok> { t[end] }; end++; }
                t.RemoveRange(k, end - k);
                int stop = TopLevel(t, k, x => x.Text == ")" || x.Text == ";");
                var add = new List<Tok> { Tok.W("LIMIT"), new Tok(TokKind.Op, "(") };
                add.AddRange(limit);
                add.Add(new Tok(TokKind.Op, ")"));
                t.InsertRange(stop, add);
            }
        }

        /// <summary>A bare column (name or alias.name) of the first select list is named as written there,
        /// as SQL Server names it; SQLite would name it as its table declares it.</summary>
        private static void NameColumns(List<Tok> t)
        {
            int start = TopLevel(t, 0, x => x.Upper == "SELECT") + 1;
            if (start > t.Count) return;
            int end = TopLevel(t, start, x => x.Text == ";" || x.Upper == "FROM");
            var list = new List<Tok>();
            foreach (List<Tok> item in Parser.SplitTop(t.GetRange(start, end - start)))
            {
                if (list.Count > 0) list.Add(new Tok(TokKind.Op, ",") { Space = false });
                list.AddRange(item);
                string last = item[item.Count - 1].Text;
                if (item.Count % 2 == 1 && Enumerable.Range(0, item.Count).All(k => k % 2 == 0 ? item[k].Kind == TokKind.Word : item[k].Text == "."))
                    list.AddRange(new[] { Tok.W("AS"), Tok.W(last.StartsWith("[") ? last : "[" + last + "]") });
            }
            t.RemoveRange(start, end - start);
            t.InsertRange(start, list);
        }

        /// <summary>The first token from 'from' on that is outside parentheses and matches; t.Count when none does.</summary>
        private static int TopLevel(List<Tok> t, int from, Func<Tok, bool> match)
        {
            int depth = 0;
            for (int j = from; j < t.Count; j++)
            {
                if (depth == 0 && match(t[j])) return j;
                if (t[j].Text == "(") depth++;
                if (t[j].Text == ")") depth--;
            }
            return t.Count;
        }

        /// <summary>CONVERT(type, expr[, style]) becomes CAST(expr AS affinity).</summary>
        private static void Convert(List<Tok> t, int i)
        {
            int open = i + 1, close = Match(t, open);
            int comma = TopLevel(t, open + 1, x => x.Text == "," || x.Text == ")");
            string type = t[open + 1].Upper;
            int exprEnd = TopLevel(t, comma + 1, x => x.Text == "," || x.Text == ")");
            // Any style argument is dropped, so CONVERT with a date or number style gives a plain
            // cast, not the formatted text SQL Server gives.
            string affinity = type.Contains("CHAR") || type.Contains("TEXT") ? "TEXT" : type.Contains("INT") || type == "BIT" ? "INTEGER"
                : type.Contains("DATE") ? "TEXT" : "REAL";
            var expr = t.GetRange(comma + 1, exprEnd - comma - 1);
            var replacement = new List<Tok> { Tok.W("CAST"), new Tok(TokKind.Op, "(") { Space = false } };
            replacement.AddRange(expr);
            replacement.Add(Tok.W("AS"));
            replacement.Add(Tok.W(affinity));
            replacement.Add(new Tok(TokKind.Op, ")"));
            replacement[0].Space = t[i].Space;
            t.RemoveRange(i, close - i + 1);
            t.InsertRange(i, replacement);
        }

        private static int Match(List<Tok> t, int open)
        {
            int depth = 0;
            for (int j = open; j < t.Count; j++)
            {
                if (t[j].Text == "(") depth++;
                if (t[j].Text == ")" && --depth == 0) return j;
            }
            throw new InvalidOperationException("Incorrect syntax: unclosed parenthesis.");
        }

        /// <summary>CREATE TABLE with T-SQL types: an identity key becomes SQLite's rowid key, an identity
        /// column beside the key is filled by a trigger, text columns compare without case.</summary>
        public static string CreateTable(List<Tok> t, out List<string> triggers)
        {
            triggers = new List<string>();
            string table = t[2].Text;
            int open = 3, close = Match(t, open);
            var defs = new List<string>();
            foreach (var c in Parser.SplitTop(t.GetRange(open + 1, close - open - 1)))
            {
                var rest = c.Skip(1).Where(x => x.Upper != "CLUSTERED" && x.Upper != "NONCLUSTERED").ToList();
                int identity = rest.FindIndex(x => x.Upper == "IDENTITY");
                bool key = rest.Any(x => x.Upper == "PRIMARY");
                string name = c[0].Text;
                if (identity >= 0)
                {
                    int end = identity + 1 < rest.Count && rest[identity + 1].Text == "(" ? Match(rest, identity + 1) : identity;
                    // The seed and increment of IDENTITY(seed, increment) are dropped, so the
                    // values start at 1 and step by 1 whatever they were, unlike SQL Server.
                    rest.RemoveRange(identity, end - identity + 1);
                    if (key) { defs.Add(name + " INTEGER PRIMARY KEY AUTOINCREMENT"); continue; }
                    for (int j = 0; j + 1 < rest.Count; j++)
                        if (rest[j].Upper == "NOT" && rest[j + 1].Upper == "NULL") { rest.RemoveRange(j, 2); j--; }
                    string trigger = "ti_" + table.Trim('[', ']') + "_" + name.Trim('[', ']');
                    // The next value is the column's maximum plus one, so once the row with the
                    // highest value is deleted that value is given again, which SQL Server's
                    // identity does not do.
                    triggers.Add($"CREATE TRIGGER [{trigger}] AFTER INSERT ON {table} WHEN NEW.{name} IS NULL BEGIN " +
                        $"UPDATE {table} SET {name} = (SELECT IFNULL(MAX({name}), 0) + 1 FROM {table}) WHERE rowid = NEW.rowid; END");
                }
                var type = new StringBuilder(rest[0].Text);
                int k = 1;
                if (rest.Count > 1 && rest[1].Text == "(")
                {
                    int e = Match(rest, 1);
                    type.Append('(').Append(string.Join(",", rest.Skip(2).Take(e - 2).Where(x => x.Text != ",").Select(x => x.Upper == "MAX" ? "8000" : x.Text))).Append(')');
                    k = e + 1;
                }
                string lower = type.ToString().ToLowerInvariant();
                // SQLite's NOCASE folds only ASCII letters, so accented letters still compare by
                // case, unlike a case-insensitive SQL Server collation.
                string collate = lower.Contains("char") || lower.Contains("text") ? " COLLATE NOCASE" : lower.Contains("date") ? " COLLATE DTCMP" : "";
                defs.Add(name + " " + type + collate + (k < rest.Count ? " " + string.Join(" ", rest.Skip(k).Select(x => x.Text)) : ""));
            }
            return "CREATE TABLE " + table + " (" + string.Join(", ", defs) + ")";
        }
    }
}

// Part of the OleDb stand-in; it stands in for no System.Data type. It is the one place that
// turns the T-SQL of SQL Server and SQL Server Compact, as the program writes it, into
// PostgreSQL. stubs/postgres/pomocnicze.sql supplies what the result relies on: citext,
// "text + text", "boolean = integer" and the integer-to-boolean assignment cast, datepart(),
// datediff() and the sys.databases / sys.database_files views.
//
// Rules (everywhere, outside string literals):
//   ?                        -> @p1, @p2, ... (filled in order by the command's parameters)
//   [name]                   -> "name" (lower case, as PostgreSQL folds plain names: SQL Server
//                               names are case-insensitive; an alias or a database name below
//                               keeps its case)
//   DATEPART(year, x)        -> datepart('year', x)     (integer)
//   DATEDIFF(day, a, b)      -> datediff('day', a, b)   (integer)
//   GETDATE()                -> CAST('<DateTime.Now>' AS timestamp(3)): this machine's local time,
//                               as the in-process SQL Server Compact gives it, whatever the
//                               server's time zone; in CREATE/ALTER TABLE (DEFAULT GETDATE())
//                               CAST(statement_timestamp() AS timestamp(3)), the server's time
//   NCHAR(n)                 -> chr(n)
//   COUNT(...)               -> CAST(COUNT(...) AS integer)   (SQL Server's count is int)
//   1And                     -> 1 And (a number run into a word)
//   SELECT x AS Nazwa        -> SELECT x AS "Nazwa" (outer select list: the alias keeps its
//                               case; ORDER BY Nazwa then names the quoted alias)
//   CREATE TABLE / ALTER TABLE: nvarchar(n), nchar(n) -> citext CHECK (char_length(col) <= n),
//                               datetime -> timestamp(3), image -> bytea, bit -> boolean
//                               (int and bigint stay)
//   CREATE DATABASE [x] ...  -> CREATE DATABASE "x" (the name keeps its case)
//   DROP DATABASE [x]        -> DROP DATABASE "x" WITH (FORCE)
//   DBCC SHRINKDATABASE(...) -> VACUUM FULL
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System.Data.OleDb
{
    internal static class TlumaczSql
    {
        private enum Rodzaj { Odstep, Tekst, Nazwa, Nawias, Slowo, Liczba, Znak }

        private sealed class Token
        {
            public Rodzaj R;
            public string T;
            public Token(Rodzaj r, string t) { R = r; T = t; }
        }

        private static readonly string[] TypySql = { "NVARCHAR", "NCHAR", "DATETIME", "IMAGE", "BIT" };

        private static readonly string[] PoNazwieKolumny = { "TABLE", "ADD", "COLUMN", "CONSTRAINT", "DEFAULT", "NULL", "NOT" };

        /// <summary>
        /// Translates one statement. liczbaParametrow gets the number of "?" markers found.
        /// </summary>
        internal static string Tlumacz(string sql, out int liczbaParametrow)
        {
            liczbaParametrow = 0;
            List<Token> t = Tokeny(sql);
            string[] wy = new string[t.Count];
            for (int i = 0; i < t.Count; i++)
                wy[i] = t[i].R == Rodzaj.Nawias ? Cytuj(t[i].T.ToLowerInvariant()) : t[i].T;

            int p1 = Nast(t, -1), p2 = Nast(t, p1), p3 = Nast(t, p2);
            string pierwsze = Duze(t, p1), drugie = Duze(t, p2);
            if (pierwsze == "DBCC" && drugie == "SHRINKDATABASE")
                return "VACUUM FULL";
            if ((pierwsze == "CREATE" || pierwsze == "DROP") && drugie == "DATABASE" && p3 >= 0)
                return pierwsze + " DATABASE " + Cytuj(t[p3].R == Rodzaj.Nazwa ? t[p3].T.Trim('"') : t[p3].T)
                    + (pierwsze == "DROP" ? " WITH (FORCE)" : "");
            bool ddl = (pierwsze == "CREATE" || pierwsze == "ALTER") && drugie == "TABLE";

            int glebokosc = 0;
            bool listaSelect = false, orderBy = false;
            Dictionary<string, string> aliasy = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < t.Count; i++)
            {
                Token tok = t[i];
                if (tok.R == Rodzaj.Znak)
                {
                    if (tok.T == "(") glebokosc++;
                    else if (tok.T == ")") glebokosc--;
                    else if (tok.T == "?") wy[i] = "@p" + (++liczbaParametrow);
                    continue;
                }
                if (tok.R == Rodzaj.Nawias && orderBy && glebokosc == 0 && aliasy.ContainsKey(tok.T))
                {
                    wy[i] = aliasy[tok.T];
                    continue;
                }
                if (tok.R != Rodzaj.Slowo) continue;

                string u = tok.T.ToUpperInvariant();
                int n = Nast(t, i);
                bool nawiasDalej = n >= 0 && t[n].T == "(";
                if (glebokosc == 0)
                {
                    if (u == "SELECT") listaSelect = true;
                    else if (u == "FROM") listaSelect = false;
                    else if (u == "ORDER" && Duze(t, n) == "BY") orderBy = true;
                }

                if (u == "AS" && glebokosc == 0 && listaSelect && n >= 0
                    && (t[n].R == Rodzaj.Nawias || (t[n].R == Rodzaj.Slowo && t[n].T.ToLowerInvariant() != t[n].T)))
                {
                    wy[n] = Cytuj(t[n].T);
                    aliasy[t[n].T] = wy[n];
                    i = n;
                }
                else if (orderBy && glebokosc == 0 && aliasy.ContainsKey(tok.T) && !nawiasDalej
                    && Pop(t, i) >= 0 && t[Pop(t, i)].T != "." && (n < 0 || t[n].T != "."))
                {
                    wy[i] = aliasy[tok.T];
                }
                else if (ddl && Array.IndexOf(TypySql, u) >= 0 && Pop(t, i) >= 0 && KolumnaPrzed(t, Pop(t, i)))
                {
                    TypKolumny(t, wy, i, u, wy[Pop(t, i)]);
                }
                else if (u == "NCHAR" && nawiasDalej)
                {
                    wy[i] = "chr";
                }
                else if ((u == "DATEPART" || u == "DATEDIFF") && nawiasDalej)
                {
                    int czesc = Nast(t, n);
                    if (czesc >= 0 && t[czesc].R == Rodzaj.Slowo)
                        wy[czesc] = "'" + t[czesc].T.ToLowerInvariant() + "'";
                    wy[i] = u.ToLowerInvariant();
                }
                else if (u == "GETDATE" && nawiasDalej && Nast(t, n) >= 0 && t[Nast(t, n)].T == ")")
                {
                    wy[i] = ddl ? "CAST(statement_timestamp() AS timestamp(3))"
                        : "CAST('" + DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture) + "' AS timestamp(3))";
                    wy[n] = "";
                    wy[Nast(t, n)] = "";
                    i = Nast(t, n);
                }
                else if (u == "COUNT" && nawiasDalej)
                {
                    int k = Zamkniecie(t, n);
                    if (k > 0)
                    {
                        wy[i] = "CAST(" + tok.T;
                        wy[k] = ") AS integer)";
                    }
                }
            }
            // "grupa_id = 1And ..." (FunProg.cs:89 appends "And ..." to a number): SQL Server
            // reads 1 And, PostgreSQL 15 rejects "trailing junk after numeric literal".
            for (int i = 0; i + 1 < t.Count; i++)
                if (t[i].R == Rodzaj.Liczba && t[i + 1].R == Rodzaj.Slowo) wy[i] += " ";
            return string.Concat(wy);
        }

        // CREATE/ALTER TABLE: the SQL Server type that follows a column name.
        private static void TypKolumny(List<Token> t, string[] wy, int i, string u, string kolumna)
        {
            switch (u)
            {
                case "NVARCHAR":
                case "NCHAR":
                    int n = Nast(t, i), k = Zamkniecie(t, n);
                    wy[i] = "citext CHECK (char_length(" + kolumna + ") <= " + t[Nast(t, n)].T + ")";
                    for (int j = n; j <= k; j++) wy[j] = "";
                    break;
                case "DATETIME": wy[i] = "timestamp(3)"; break;
                case "IMAGE": wy[i] = "bytea"; break;
                case "BIT": wy[i] = "boolean"; break;
            }
        }

        private static bool KolumnaPrzed(List<Token> t, int p)
        {
            if (t[p].R == Rodzaj.Nawias || t[p].R == Rodzaj.Nazwa) return true;
            return t[p].R == Rodzaj.Slowo && Array.IndexOf(PoNazwieKolumny, t[p].T.ToUpperInvariant()) < 0;
        }

        internal static string Cytuj(string nazwa)
        {
            return "\"" + nazwa.Replace("\"", "\"\"") + "\"";
        }

        private static string Duze(List<Token> t, int i)
        {
            return i >= 0 && t[i].R == Rodzaj.Slowo ? t[i].T.ToUpperInvariant() : "";
        }

        private static int Nast(List<Token> t, int i)
        {
            if (i < -1) return -1;
            for (int j = i + 1; j < t.Count; j++)
                if (t[j].R != Rodzaj.Odstep) return j;
            return -1;
        }

        private static int Pop(List<Token> t, int i)
        {
            for (int j = i - 1; j >= 0; j--)
                if (t[j].R != Rodzaj.Odstep) return j;
            return -1;
        }

        // The ")" matching the "(" at index i, or -1.
        private static int Zamkniecie(List<Token> t, int i)
        {
            int g = 0;
            for (int j = i; j < t.Count; j++)
            {
                if (t[j].R != Rodzaj.Znak) continue;
                if (t[j].T == "(") g++;
                else if (t[j].T == ")" && --g == 0) return j;
            }
            return -1;
        }

        private static List<Token> Tokeny(string s)
        {
            List<Token> t = new List<Token>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int p = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    t.Add(new Token(Rodzaj.Odstep, s.Substring(p, i - p)));
                }
                else if (c == '\'')
                {
                    i = Koniec(s, i, '\'');
                    t.Add(new Token(Rodzaj.Tekst, s.Substring(p, i - p)));
                }
                else if (c == '"')
                {
                    i = Koniec(s, i, '"');
                    t.Add(new Token(Rodzaj.Nazwa, s.Substring(p, i - p)));
                }
                else if (c == '[')
                {
                    StringBuilder b = new StringBuilder();
                    i++;
                    while (i < s.Length && !(s[i] == ']' && (i + 1 >= s.Length || s[i + 1] != ']')))
                    {
                        if (s[i] == ']') i++;
                        b.Append(s[i++]);
                    }
                    i++;
                    t.Add(new Token(Rodzaj.Nawias, b.ToString()));
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    t.Add(new Token(Rodzaj.Slowo, s.Substring(p, i - p)));
                }
                else if (char.IsDigit(c))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i + 1 < s.Length && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                    {
                        i += 2;
                        while (i < s.Length && char.IsDigit(s[i])) i++;
                    }
                    t.Add(new Token(Rodzaj.Liczba, s.Substring(p, i - p)));
                }
                else
                {
                    i++;
                    t.Add(new Token(Rodzaj.Znak, c.ToString()));
                }
            }
            return t;
        }

        // The index after a literal quoted with q that starts at i; a doubled q stays inside.
        private static int Koniec(string s, int i, char q)
        {
            i++;
            while (i < s.Length)
            {
                if (s[i] == q)
                {
                    if (i + 1 < s.Length && s[i + 1] == q) i += 2;
                    else return i + 1;
                }
                else i++;
            }
            return i;
        }
    }
}

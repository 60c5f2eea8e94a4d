// Part of the OleDb stand-in; it stands in for no System.Data type. It maps the connection
// strings the program builds for its real providers onto a PostgreSQL server (Npgsql):
//   SQL Server Compact: Provider=Microsoft.SQLSERVER.CE.OLEDB.3.5;Data Source=<folder>\<file>.sdf;...
//     -> database <file> (the file name without its extension, as it is) on PGHOST:PGPORT
//        (default localhost:5432) as PGUSER / PGPASSWORD. The .sdf file itself is only a
//        marker that SqlCeEngine.CreateDatabase writes; a connection needs it, as the real one does.
//   SQL Server: Provider=SQLOLEDB;Data Source=<host>,<port>;Initial Catalog=<name>;User ID=..;Password=..
//     -> database <name> ("master" is "postgres") on host:port (PGPORT or 5432 without a port;
//        a \instance after the host is dropped),
//        with the User ID and Password given, else PGUSER / PGPASSWORD.
using System.Data.Common;
using System.IO;
using Npgsql;

namespace System.Data.OleDb
{
    internal static class PolaczeniePg
    {
        /// <summary>
        /// The Npgsql connection string for an OleDb connection string; plikSdf gets the
        /// .sdf path for SQL Server Compact, else null.
        /// </summary>
        internal static string ZOleDb(string oledb, out string plikSdf)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = oledb ?? "";
            string provider = Wartosc(b, "Provider");
            string zrodlo = Wartosc(b, "Data Source");
            if (provider.IndexOf("SQLSERVER.CE", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                plikSdf = zrodlo;
                return Baza(NazwaZPliku(zrodlo));
            }
            plikSdf = null;
            string host = zrodlo, port = Srodowisko("PGPORT", "5432");
            int przecinek = zrodlo.IndexOf(',');
            if (przecinek >= 0)
            {
                host = zrodlo.Substring(0, przecinek).Trim();
                port = zrodlo.Substring(przecinek + 1).Trim();
            }
            if (host.IndexOf('\\') >= 0) host = host.Substring(0, host.IndexOf('\\'));
            string katalog = Wartosc(b, "Initial Catalog");
            if (katalog == "" || katalog.Equals("master", StringComparison.OrdinalIgnoreCase)) katalog = "postgres";
            string login = Wartosc(b, "User ID");
            string haslo = Wartosc(b, "Password");
            return NaNpgsql(host == "" ? Srodowisko("PGHOST", "localhost") : host, port, katalog,
                login == "" ? Srodowisko("PGUSER", "") : login,
                haslo == "" ? Srodowisko("PGPASSWORD", "") : haslo);
        }

        /// <summary>
        /// The .sdf path of a SQL Server Compact connection string (Data Source=...;Password=...).
        /// </summary>
        internal static string PlikSqlCe(string sqlce)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = sqlce ?? "";
            return Wartosc(b, "Data Source");
        }

        /// <summary>
        /// The database of an .sdf path: the file name without its extension; the path may
        /// use backslashes or slashes.
        /// </summary>
        internal static string NazwaZPliku(string plik)
        {
            string nazwa = plik.Substring(Math.Max(plik.LastIndexOf('\\'), plik.LastIndexOf('/')) + 1);
            int kropka = nazwa.LastIndexOf('.');
            return kropka > 0 ? nazwa.Substring(0, kropka) : nazwa;
        }

        /// <summary>
        /// A database on PGHOST:PGPORT as PGUSER / PGPASSWORD.
        /// </summary>
        internal static string Baza(string baza)
        {
            return NaNpgsql(Srodowisko("PGHOST", "localhost"), Srodowisko("PGPORT", "5432"), baza,
                Srodowisko("PGUSER", ""), Srodowisko("PGPASSWORD", ""));
        }

        /// <summary>
        /// Runs administration statements (CREATE / DROP DATABASE, VACUUM) one by one, each
        /// outside a transaction, on the given database.
        /// </summary>
        internal static void Wykonaj(string conStr, params string[] polecenia)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(conStr))
            {
                con.Open();
                foreach (string sql in polecenia)
                    using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con))
                        cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The file a SQL Server Compact connection needs, as the real provider does.
        /// </summary>
        internal static void SprawdzPlik(string plik)
        {
            if (!File.Exists(plik))
                throw new FileNotFoundException("The database file cannot be found. Check the path to the database. [ Data Source = " + plik + " ]", plik);
        }

        private static string NaNpgsql(string host, string port, string baza, string login, string haslo)
        {
            NpgsqlConnectionStringBuilder b = new NpgsqlConnectionStringBuilder();
            b.Host = host;
            b.Port = int.Parse(port);
            b.Database = baza;
            if (login != "") b.Username = login;
            if (haslo != "") b.Password = haslo;
            b.Enlist = false;
            // Every database the program or the tests create gets its own pool: idle connections
            // close soon, so that many databases do not use up the server's max_connections.
            b.ConnectionIdleLifetime = 10;
            b.ConnectionPruningInterval = 2;
            return b.ConnectionString;
        }

        private static string Wartosc(DbConnectionStringBuilder b, string klucz)
        {
            object v;
            return b.TryGetValue(klucz, out v) && v != null ? v.ToString().Trim() : "";
        }

        private static string Srodowisko(string nazwa, string domyslna)
        {
            string v = Environment.GetEnvironmentVariable(nazwa);
            return string.IsNullOrEmpty(v) ? domyslna : v;
        }
    }
}

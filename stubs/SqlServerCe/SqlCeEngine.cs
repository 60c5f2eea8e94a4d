// Stand-in for System.Data.SqlServerCe.SqlCeEngine (System.Data.SqlServerCe.dll, SQL Server
// Compact 3.5), which cannot be had outside Windows. The .sdf file stands for a PostgreSQL
// database named after it (see stubs/OleDb/PolaczeniePg.cs): CreateDatabase creates that
// database from template1 (which holds stubs/postgres/pomocnicze.sql) and writes a small marker
// file at the .sdf path, so File.Exists and FileInfo work on it. The connection string is the
// SqlCe one: Data Source=<path>.sdf;Password=<pwd>;Locale Identifier=1045 (only Data Source
// is used).
using System.Data.OleDb;
using System.IO;
using Npgsql;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string plik;

        public SqlCeEngine(string connectionString)
        {
            plik = PolaczeniePg.PlikSqlCe(connectionString);
        }

        /// <summary>
        /// Creates the database; throws when the file exists. A PostgreSQL database of that name
        /// left from a deleted file is dropped first: the file is the truth.
        /// </summary>
        public void CreateDatabase()
        {
            if (File.Exists(plik))
                throw new SqlCeException("File already exists. Try using a different database name. [ File name = " + plik + " ]");
            string baza = TlumaczSql.Cytuj(PolaczeniePg.NazwaZPliku(plik));
            File.WriteAllText(plik, "SQL Server Compact stand-in: the data is in PostgreSQL database " + baza + ".\n");
            try
            {
                NpgsqlConnection.ClearAllPools();
                PolaczeniePg.Wykonaj(PolaczeniePg.Baza("postgres"),
                    "DROP DATABASE IF EXISTS " + baza + " WITH (FORCE)", "CREATE DATABASE " + baza);
            }
            catch (Exception)
            {
                File.Delete(plik);
                throw;
            }
        }

        /// <summary>
        /// Compacts the database in place (VACUUM FULL); the destination string is not used.
        /// </summary>
        public void Compact(string connectionString)
        {
            Shrink();
        }

        public void Shrink()
        {
            PolaczeniePg.SprawdzPlik(plik);
            PolaczeniePg.Wykonaj(PolaczeniePg.Baza(PolaczeniePg.NazwaZPliku(plik)), "VACUUM FULL");
        }

        public void Dispose()
        {
        }
    }
}

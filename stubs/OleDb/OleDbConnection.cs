// Stand-in for System.Data.OleDb.OleDbConnection (System.Data), whose Mono build throws
// NotImplementedException. It keeps the connection string the program builds for SQL Server
// Compact or SQL Server (see PolaczeniePg) and talks to PostgreSQL through Npgsql.
// The connection is logical: each command takes a pooled Npgsql connection and gives it back
// when done, except while a transaction holds one. So several readers may be open at once (as
// on SQL Server Compact) and a reader that is never closed holds no server connection.
using Npgsql;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        private string pgConStr;
        internal OleDbTransaction Transakcja;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State { get; private set; }

        /// <summary>
        /// Checks that the database can be reached, as the real Open does.
        /// </summary>
        public void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            string plikSdf;
            pgConStr = PolaczeniePg.ZOleDb(ConnectionString, out plikSdf);
            if (plikSdf != null) PolaczeniePg.SprawdzPlik(plikSdf);
            using (NpgsqlConnection con = new NpgsqlConnection(pgConStr))
                con.Open();
            State = ConnectionState.Open;
        }

        /// <summary>
        /// Closes the connection; an open transaction is rolled back.
        /// </summary>
        public void Close()
        {
            if (Transakcja != null) Transakcja.Dispose();
            State = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            if (State != ConnectionState.Open)
                throw new InvalidOperationException("BeginTransaction requires an open and available Connection. The connection's current state is closed.");
            if (Transakcja != null)
                throw new InvalidOperationException("OleDbConnection does not support parallel transactions.");
            NpgsqlConnection con = new NpgsqlConnection(pgConStr);
            con.Open();
            Transakcja = new OleDbTransaction(this, con, con.BeginTransaction());
            return Transakcja;
        }

        /// <summary>
        /// Closes the idle pooled connections (the real one releases the OLE DB provider pool).
        /// </summary>
        public static void ReleaseObjectPool()
        {
            NpgsqlConnection.ClearAllPools();
        }

        /// <summary>
        /// A server connection for one command: the transaction's, or a new pooled one that the
        /// caller disposes (wlasne = true).
        /// </summary>
        internal NpgsqlConnection Serwer(out bool wlasne)
        {
            wlasne = Transakcja == null;
            if (!wlasne) return Transakcja.Serwer;
            NpgsqlConnection con = new NpgsqlConnection(pgConStr);
            con.Open();
            return con;
        }
    }
}

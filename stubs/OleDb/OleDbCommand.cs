// Stand-in for System.Data.OleDb.OleDbCommand (System.Data). The T-SQL is translated by
// TlumaczSql and run on PostgreSQL through Npgsql; a reader gets the whole result at once
// (see OleDbDataReader), so the server connection is given back before the reader is used.
using Npgsql;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection parametry = new OleDbParameterCollection();

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return parametry; }
        }

        public int ExecuteNonQuery()
        {
            return Wykonaj("ExecuteNonQuery", cmd => cmd.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            return Wykonaj("ExecuteScalar", cmd => cmd.ExecuteScalar());
        }

        public OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        /// <summary>
        /// With CommandBehavior.CloseConnection, closing the reader closes the connection.
        /// </summary>
        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            OleDbConnection zamknij = (behavior & CommandBehavior.CloseConnection) != 0 ? Connection : null;
            return Wykonaj("ExecuteReader", cmd =>
            {
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                    return new OleDbDataReader(r, zamknij);
            });
        }

        public void Dispose()
        {
        }

        private T Wykonaj<T>(string metoda, Func<NpgsqlCommand, T> dzialanie)
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException(metoda + " requires an open and available Connection. The connection's current state is closed.");
            // A completed transaction counts as none, as in OleDb.
            OleDbTransaction transakcja = Transaction != null && !Transaction.Zakonczona ? Transaction : null;
            if (transakcja != Connection.Transakcja)
                throw new InvalidOperationException(transakcja == null
                    ? metoda + " requires the command to have a transaction when the connection assigned to the command is in a pending local transaction.  The Transaction property of the command has not been initialized."
                    : "The transaction is either not associated with the current connection or has been completed.");
            int liczba;
            string sql = TlumaczSql.Tlumacz(CommandText, out liczba);
            if (liczba > parametry.Count)
                throw new InvalidOperationException("No value given for one or more required parameters.");
            // Idle pooled connections would block DROP DATABASE; clearing them on CREATE too keeps
            // the pools of many databases from using up the server's connections.
            if (sql.StartsWith("DROP DATABASE", StringComparison.Ordinal) || sql.StartsWith("CREATE DATABASE", StringComparison.Ordinal))
                NpgsqlConnection.ClearAllPools();
            bool wlasne;
            NpgsqlConnection serwer = Connection.Serwer(out wlasne);
            try
            {
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, serwer))
                {
                    for (int i = 0; i < liczba; i++)
                        cmd.Parameters.Add(parametry[i].DoNpgsql("p" + (i + 1)));
                    return dzialanie(cmd);
                }
            }
            finally
            {
                if (wlasne) serwer.Dispose();
            }
        }
    }
}

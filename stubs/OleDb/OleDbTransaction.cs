// Stand-in for System.Data.OleDb.OleDbTransaction (System.Data): a PostgreSQL transaction on
// the Npgsql connection it holds until Commit or Rollback. Dispose rolls back an open one.
using Npgsql;

namespace System.Data.OleDb
{
    /// <summary>
    /// Commit, Rollback or Dispose ends the transaction once, then disposes its pooled server
    /// connection and detaches it from the OleDbConnection, so BeginTransaction may run again.
    /// </summary>
    public sealed class OleDbTransaction : IDisposable
    {
        private readonly OleDbConnection polaczenie;
        internal NpgsqlConnection Serwer;
        private NpgsqlTransaction transakcja;

        internal OleDbTransaction(OleDbConnection polaczenie, NpgsqlConnection serwer, NpgsqlTransaction transakcja)
        {
            this.polaczenie = polaczenie;
            Serwer = serwer;
            this.transakcja = transakcja;
        }

        internal bool Zakonczona
        {
            get { return transakcja == null; }
        }

        public void Commit()
        {
            Sprawdz();
            transakcja.Commit();
            Zakoncz();
        }

        public void Rollback()
        {
            Sprawdz();
            transakcja.Rollback();
            Zakoncz();
        }

        public void Dispose()
        {
            if (transakcja == null) return;
            try { transakcja.Rollback(); }
            catch (Exception) { }
            Zakoncz();
        }

        private void Sprawdz()
        {
            if (transakcja == null)
                throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
        }

        private void Zakoncz()
        {
            transakcja.Dispose();
            transakcja = null;
            Serwer.Dispose();
            Serwer = null;
            if (polaczenie.Transakcja == this) polaczenie.Transakcja = null;
        }
    }
}

// Stand-in for System.Data.OleDb.OleDbDataReader (System.Data). It holds the whole result,
// read when the command ran, so readers can be nested on one connection (SQL Server Compact
// allows it; a PostgreSQL connection runs one query at a time). Column names are looked up
// case-insensitively, as OleDb does. Closing it closes the connection when the command was run
// with CommandBehavior.CloseConnection.
using System.Collections.Generic;
using Npgsql;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly string[] nazwy;
        private readonly Type[] typy;
        private readonly List<object[]> wiersze = new List<object[]>();
        private readonly OleDbConnection zamknij;
        private int biezacy = -1;

        internal OleDbDataReader(NpgsqlDataReader r, OleDbConnection zamknij)
        {
            this.zamknij = zamknij;
            nazwy = new string[r.FieldCount];
            typy = new Type[r.FieldCount];
            for (int i = 0; i < nazwy.Length; i++)
            {
                nazwy[i] = r.GetName(i);
                typy[i] = r.GetFieldType(i);
            }
            while (r.Read())
            {
                object[] w = new object[nazwy.Length];
                r.GetValues(w);
                wiersze.Add(w);
            }
        }

        public bool IsClosed { get; private set; }

        public int FieldCount
        {
            get { return nazwy.Length; }
        }

        public bool HasRows
        {
            get { return wiersze.Count > 0; }
        }

        public object this[int i]
        {
            get { return Wiersz[i]; }
        }

        public object this[string name]
        {
            get { return Wiersz[GetOrdinal(name)]; }
        }

        public bool Read()
        {
            if (IsClosed) throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
            if (biezacy < wiersze.Count) biezacy++;
            return biezacy < wiersze.Count;
        }

        public string GetName(int i)
        {
            return nazwy[i];
        }

        public int GetOrdinal(string name)
        {
            int i = Array.IndexOf(nazwy, name);
            if (i < 0) i = Array.FindIndex(nazwy, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new IndexOutOfRangeException(name);
            return i;
        }

        public bool IsDBNull(int i)
        {
            return Wiersz[i] is DBNull;
        }

        public DateTime GetDateTime(int i)
        {
            return (DateTime)Wiersz[i];
        }

        public void Close()
        {
            if (IsClosed) return;
            IsClosed = true;
            if (zamknij != null) zamknij.Close();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Fills a DataTable as OleDbDataAdapter.Fill does: columns of the same name are
        /// reused, new ones added (a repeated name gets 1, 2, ...), rows added unchanged.
        /// </summary>
        internal int DoTabeli(DataTable tabela)
        {
            DataColumn[] kolumny = new DataColumn[nazwy.Length];
            HashSet<string> uzyte = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < nazwy.Length; i++)
            {
                string nazwa = nazwy[i];
                for (int k = 1; uzyte.Contains(nazwa); k++) nazwa = nazwy[i] + k;
                uzyte.Add(nazwa);
                kolumny[i] = tabela.Columns.Contains(nazwa) ? tabela.Columns[nazwa] : tabela.Columns.Add(nazwa, typy[i]);
            }
            tabela.BeginLoadData();
            foreach (object[] w in wiersze)
            {
                DataRow wiersz = tabela.NewRow();
                for (int i = 0; i < kolumny.Length; i++) wiersz[kolumny[i]] = w[i];
                tabela.Rows.Add(wiersz);
            }
            tabela.EndLoadData();
            tabela.AcceptChanges();
            return wiersze.Count;
        }

        private object[] Wiersz
        {
            get
            {
                if (IsClosed || biezacy < 0 || biezacy >= wiersze.Count)
                    throw new InvalidOperationException("No data exists for the row/column.");
                return wiersze[biezacy];
            }
        }
    }
}

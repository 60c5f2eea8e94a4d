// Stand-in for System.Data.OleDb.OleDbDataAdapter (System.Data): Fill runs SelectCommand and
// copies the result into a DataTable, opening the connection for the time of the call when it
// is closed, as DbDataAdapter does.
namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            SelectCommand = new OleDbCommand(selectCommandText, new OleDbConnection(selectConnectionString));
        }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            OleDbConnection con = SelectCommand.Connection;
            bool otworz = con.State != ConnectionState.Open;
            if (otworz) con.Open();
            try
            {
                using (OleDbDataReader r = SelectCommand.ExecuteReader())
                    return r.DoTabeli(dataTable);
            }
            finally
            {
                if (otworz) con.Close();
            }
        }

        public void Dispose()
        {
        }
    }
}

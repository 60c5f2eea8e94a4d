// Stand-in for System.Data.OleDb.OleDbParameterCollection (System.Data): the command's
// parameters in "?" order.
using System.Collections.Generic;

namespace System.Data.OleDb
{
    /// <summary>
    /// Keeps parameters in the order they are added; unlike System.Data, Add here accepts null
    /// without throwing.
    /// </summary>
    public sealed class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> lista = new List<OleDbParameter>();

        public int Count
        {
            get { return lista.Count; }
        }

        public OleDbParameter this[int index]
        {
            get { return lista[index]; }
        }

        public OleDbParameter Add(OleDbParameter value)
        {
            lista.Add(value);
            return value;
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            return Add(new OleDbParameter(parameterName, value));
        }
    }
}

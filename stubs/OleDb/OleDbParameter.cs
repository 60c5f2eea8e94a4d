// Stand-in for System.Data.OleDb.OleDbParameter (System.Data). OleDb parameters are positional:
// the n-th parameter fills the n-th "?" of the command and its name is not used. Text goes to
// PostgreSQL untyped (as a literal would), so the server reads it as the column's type (citext
// compares case-insensitively); bytes go as bytea.
using System.Globalization;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.OleDb
{
    public sealed class OleDbParameter
    {
        private OleDbType? typ;

        public OleDbParameter(string name, OleDbType dataType)
        {
            typ = dataType;
        }

        public OleDbParameter(string name, object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        /// <summary>
        /// The type set, else the one the value implies (as the real parameter infers it).
        /// </summary>
        public OleDbType OleDbType
        {
            get { return typ ?? TypWartosci(Value); }
            set { typ = value; }
        }

        internal NpgsqlParameter DoNpgsql(string nazwa)
        {
            object v = Value ?? DBNull.Value;
            NpgsqlDbType pg = TypNpgsql(OleDbType);
            if (pg == NpgsqlDbType.Unknown && !(v is DBNull))
                v = Convert.ToString(v, CultureInfo.InvariantCulture);
            NpgsqlParameter p = new NpgsqlParameter(nazwa, pg);
            p.Value = v;
            return p;
        }

        private static OleDbType TypWartosci(object v)
        {
            if (v is byte[]) return OleDbType.VarBinary;
            if (v is int) return OleDbType.Integer;
            if (v is long) return OleDbType.BigInt;
            if (v is short) return OleDbType.SmallInt;
            if (v is bool) return OleDbType.Boolean;
            if (v is DateTime) return OleDbType.DBTimeStamp;
            if (v is decimal) return OleDbType.Decimal;
            if (v is double) return OleDbType.Double;
            return OleDbType.VarWChar;
        }

        private static NpgsqlDbType TypNpgsql(OleDbType t)
        {
            switch (t)
            {
                case OleDbType.VarBinary:
                case OleDbType.LongVarBinary: return NpgsqlDbType.Bytea;
                case OleDbType.Integer: return NpgsqlDbType.Integer;
                case OleDbType.BigInt: return NpgsqlDbType.Bigint;
                case OleDbType.SmallInt: return NpgsqlDbType.Smallint;
                case OleDbType.Boolean: return NpgsqlDbType.Boolean;
                case OleDbType.DBTimeStamp: return NpgsqlDbType.Timestamp;
                case OleDbType.Decimal: return NpgsqlDbType.Numeric;
                case OleDbType.Double: return NpgsqlDbType.Double;
                default: return NpgsqlDbType.Unknown;
            }
        }
    }
}

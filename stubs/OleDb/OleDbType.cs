// Stand-in for System.Data.OleDb.OleDbType (System.Data), with the real values. Only the types
// the program's parameters use are listed; OleDbParameter maps them to PostgreSQL.
namespace System.Data.OleDb
{
    public enum OleDbType
    {
        SmallInt = 2,
        Integer = 3,
        Double = 5,
        Boolean = 11,
        Decimal = 14,
        BigInt = 20,
        DBTimeStamp = 135,
        VarWChar = 202,
        VarBinary = 204,
        LongVarBinary = 205
    }
}

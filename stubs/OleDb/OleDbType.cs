// Stand-in for System.Data.OleDb.OleDbType (System.Data), with the real values. Only the types
// the program can hand to a parameter are listed; OleDbParameter maps them to PostgreSQL.
namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Empty = 0,
        SmallInt = 2,
        Integer = 3,
        Double = 5,
        Date = 7,
        BSTR = 8,
        Boolean = 11,
        Decimal = 14,
        BigInt = 20,
        Binary = 128,
        Char = 129,
        WChar = 130,
        Numeric = 131,
        DBDate = 133,
        DBTimeStamp = 135,
        VarChar = 200,
        LongVarChar = 201,
        VarWChar = 202,
        LongVarWChar = 203,
        VarBinary = 204,
        LongVarBinary = 205
    }
}

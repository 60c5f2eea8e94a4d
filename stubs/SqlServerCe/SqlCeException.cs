// Stand-in for System.Data.SqlServerCe.SqlCeException (System.Data.SqlServerCe.dll): what
// SqlCeEngine throws when the .sdf file it should create already exists.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeException : DbException
    {
        internal SqlCeException(string message) : base(message)
        {
        }
    }
}

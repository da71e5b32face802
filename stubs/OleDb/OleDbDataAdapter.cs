/*
 * Stand-in for System.Data.OleDb.OleDbDataAdapter. The base DbDataAdapter does all the work with
 * the commands it is given (here SQLite commands made by the OleDbConnection stand-in), so
 * nothing is added. Internal to each assembly that compiles it.
 */
using System.Data.Common;

namespace System.Data.OleDb
{
    /// <summary>
    /// OleDb 数据适配器的替代
    /// </summary>
    internal sealed class OleDbDataAdapter : DbDataAdapter
    {
    }
}

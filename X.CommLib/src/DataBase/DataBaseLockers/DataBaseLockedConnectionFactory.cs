/*
 * Base for factories that hand out locked connections. A subclass supplies only a new, unopened
 * connection. All connections from one factory instance share its single lock factory, so reads
 * and writes through that instance are ordered against each other. RunSql and RunSQlCommand
 * forward to DataBaseTools, which takes the lock, opens the connection and runs the callback.
 */
using System.Data.Common;

namespace X.CommLib.DataBase.DataBaseLockers
{
    public abstract class DataBaseLockedConnectionFactory<T>
     where T : DbConnection
    {
        /// <summary>
        /// One per factory instance, so two factory instances for the same database do not block
        /// each other.
        /// </summary>
        private readonly DataBaseLockerFactory _dataBaseLockerFactory = new DataBaseLockerFactory();

        protected abstract T CreateConnection();

        /// <summary>
        /// createReadLock true takes a shared read lock, false an exclusive write lock.
        /// </summary>
        public BradeNiaDataLockedBaseConnection<T> CreateConnection(bool createReadLock)
        {
            var conn = CreateConnection();
            return new BradeNiaDataLockedBaseConnection<T>(conn,_dataBaseLockerFactory,createReadLock);
        }

        public TOut RunSql<TOut, TTransaction>(DataBaseTools.RunSqlFunc<TOut, T, TTransaction> func, bool readOnly = true,
         bool needTranscation = true)
         where TTransaction : DbTransaction
        {
            return DataBaseTools.RunSql(this, func, readOnly, needTranscation);
        }

        public TOut RunSQlCommand<TOut, TTransaction, TCommand>(DataBaseTools.RunSqlCommandFunc<TOut, TCommand> func, bool readOnly = true,
            bool needTranscation = true)
            where TTransaction : DbTransaction
            where TCommand : DbCommand
        {
            return DataBaseTools.RunSqlCommand<TOut, T, TTransaction, TCommand>(this, func, readOnly, needTranscation);
        }
    }
}

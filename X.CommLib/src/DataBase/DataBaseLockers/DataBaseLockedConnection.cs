/*
 * Pairs a database connection with a reader or writer lock from a shared lock factory, so whoever
 * holds the connection also holds the lock until Close or Dispose. Disposal disposes the
 * connection first and then releases the lock; the finalizer path releases neither. The generic
 * subclass returns the connection as its concrete type and can open it first.
 */
using System;
using System.Data.Common;

namespace X.CommLib.DataBase.DataBaseLockers
{
    public class DataBaseLockedConnection:IDisposable
    {
        private readonly DataBaseLocker _baseLocker;
        private readonly System.Data.IDbConnection _dbConnection;
        private readonly System.Guid _lockerId;
        private readonly int _lockerThreadId;

        public DataBaseLockedConnection(System.Data.IDbConnection dbConnection,DataBaseLockerFactory baseLockerFactory,bool createReadLock)
        {
            _dbConnection = dbConnection;
            // The lock is taken here in the constructor. With the factory's default timeout of -1,
            // construction waits until the lock is granted.
            _baseLocker = createReadLock ? baseLockerFactory.CreateDBReaderLock() : baseLockerFactory.CreateDBWriterLock();
        }

        public System.Data.IDbConnection Connection
        {
            get { return _dbConnection; }
        }
        public void Close()
        {
            Dispose();
        }
        ~DataBaseLockedConnection()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The connection is disposed while the lock is still held, and the lock is
                // released only afterwards.
                _dbConnection?.Dispose();
                _baseLocker?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public class BradeNiaDataLockedBaseConnection<T> : DataBaseLockedConnection where T: DbConnection
    {
        public BradeNiaDataLockedBaseConnection(T dbConnection,DataBaseLockerFactory baseLockerFactory,bool createReadLock) : base(dbConnection,baseLockerFactory,createReadLock)
        {
            
        }

        /// <summary>
        /// Returns the same object passed to the constructor, cast back to T; open=true calls Open
        /// on it before returning.
        /// </summary>
        public T GetConnection(bool open)
        {
            var baseConnection = Connection;
            if (open)
            {
                baseConnection.Open();
            }

            return (T)Connection;
        }
    }
}

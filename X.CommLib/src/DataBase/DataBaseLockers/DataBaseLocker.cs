/*
 * Holds one read or write lock on a shared ReaderWriterLockSlim for the life of the object: the
 * constructor enters it, and Dispose or Close leaves it. Release is guarded by the lock's
 * per-thread "held" checks, so it only leaves the lock on the thread that holds it.
 */
using System.Threading;

namespace X.CommLib.DataBase.DataBaseLockers
{
    public class DataBaseLocker:System.IDisposable
    {
        private readonly ReaderWriterLockSlim _dbReaderWriterLock;
        private readonly int _threadId;
        private readonly bool _isReadLocker;

        public DataBaseLocker(bool getReadLocker, ReaderWriterLockSlim readerWriterLock, int millisecondsTimeout = -1)
        {
            _dbReaderWriterLock = readerWriterLock;
            _isReadLocker = getReadLocker;
            
            
            // The result of TryEnter is not kept. When the wait times out, the object still exists
            // but holds nothing, and Dispose then finds no lock to leave.
            if (getReadLocker)
            {
                _dbReaderWriterLock.TryEnterReadLock(millisecondsTimeout);
            }
            else
            {
                _dbReaderWriterLock.TryEnterWriteLock(millisecondsTimeout);
            }
        }

        /// <summary>
        /// 提前释放锁
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        ~DataBaseLocker()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && (_dbReaderWriterLock != null))
            {
                // IsWriteLockHeld and IsReadLockHeld describe the calling thread, so disposing on
                // another thread leaves the lock untouched. Under recursion each locker leaves one
                // level.
                if (!_isReadLocker && _dbReaderWriterLock.IsWriteLockHeld)
                {
                    _dbReaderWriterLock.ExitWriteLock();
                }

                if (_isReadLocker && _dbReaderWriterLock.IsReadLockHeld)
                {
                    _dbReaderWriterLock.ExitReadLock();
                }
            }
        }
    }
}

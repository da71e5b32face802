/*
 * Gives out lockers that all share one ReaderWriterLockSlim, so readers can run together while a
 * writer excludes everyone else.
 */
using System.Threading;

namespace X.CommLib.DataBase.DataBaseLockers
{
    public class DataBaseLockerFactory
    {
        /// <summary>
        /// SupportsRecursion lets a thread that already holds the lock enter it again, for example
        /// in nested calls on the same factory.
        /// </summary>
        private readonly ReaderWriterLockSlim _dbReaderWriterLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public DataBaseLocker CreateDBReaderLock()
        {
            return new DataBaseLocker(true, _dbReaderWriterLock);
        }

        public DataBaseLocker CreateDBWriterLock()
        {
            return new DataBaseLocker(false, _dbReaderWriterLock);
        }
    }
}

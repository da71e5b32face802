/*
 * Gives each test instance its own uniquely named folder under the system temp path, created in
 * the constructor and deleted recursively with everything in it by Dispose.
 */
using System;
using System.IO;

namespace CommLib.Tests
{
    /// <summary>A fresh temporary folder per test, removed afterwards.</summary>
    public abstract class TempDir : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "commlib-" + Guid.NewGuid().ToString("N"));

        protected TempDir() { Directory.CreateDirectory(Dir); }

        /// <summary>
        /// Joins any number of path parts under Dir; with no parts it returns Dir itself.
        /// </summary>
        protected string In(params string[] parts) { return Path.Combine(Dir, Path.Combine(parts)); }

        public virtual void Dispose() { Directory.Delete(Dir, true); }
    }
}

using System;
using System.IO;

namespace X.AliFaFa.Data.Tests
{
    /// <summary>
    /// A fresh database file in a temporary folder: a copy of the template UserData.MDB that the
    /// data project builds, or an empty file. Deleted on Dispose.
    /// </summary>
    public sealed class TestDataBase : IDisposable
    {
        private readonly string _dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DataTests_" + Guid.NewGuid().ToString("N"));

        public TestDataBase(bool fromTemplate = true)
        {
            Directory.CreateDirectory(_dir);
            Path = System.IO.Path.Combine(_dir, "UserData.MDB");
            if (fromTemplate)
                File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserData.MDB"), Path);
            else
                File.WriteAllBytes(Path, new byte[0]);
        }

        public string Path { get; }

        /// <summary>The connection string that AliFaFaPath.GetConnectString builds.</summary>
        public string ConnectString => string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", Path);

        public void Dispose()
        {
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }
    }
}

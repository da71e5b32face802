/*
 * Exercises the size counters, the size formatter and the tree copier against small zero-filled
 * files inside the per-test temporary folder that TempDir creates and deletes. Each test lays out
 * files through Write or direct File calls and runs one library type. It then checks byte counts,
 * file contents, or the exception raised when a path is missing or is the wrong kind.
 */
using System;
using System.IO;
using X.CommLib.IO;
using Xunit;

namespace CommLib.Tests
{
    public class IoTests : TempDir
    {
        /// <summary>
        /// Creates any missing parent folders first, so nested relative paths such as
        /// "tree/sub/deep/c.bin" work, then fills the file with the given count of zero bytes and
        /// returns its full path.
        /// </summary>
        private string Write(string relative, int bytes)
        {
            var path = In(relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[bytes]);
            return path;
        }

        [Fact]
        public void CountsTheSizeOfAFileAndOfAWholeTree()
        {
            var file = Write("tree/a.bin", 100);
            Write("tree/b.bin", 200);
            Write("tree/sub/deep/c.bin", 50);

            Assert.Equal(100, new FileSize(file).CountSize());
            // The tree total is 100 + 200 + 50 = 350, so the directory count takes in files at
            // every nesting depth, not only the top level.
            Assert.Equal(350, new DirectorySize(In("tree")).CountSize());

            // A missing path counts as 0 only when tried; a folder is no file and a file no folder.
            var missing = In("none");
            Assert.Equal(0, new FileSize(missing).TryCountSize());
            Assert.Equal(0, new DirectorySize(missing).TryCountSize());
            Assert.Throws<FileNotFoundException>(() => new FileSize(missing).CountSize());
            Assert.Throws<FileNotFoundException>(() => new FileSize(Dir).CountSize());
            Assert.Throws<FileNotFoundException>(() => new DirectorySize(file).CountSize());
        }

        /// <summary>
        /// 1536 / 1024 = 1.5, so the formatter shows kilobytes with two decimal places and a space
        /// before the unit.
        /// </summary>
        [Fact]
        public void FormatsASizeForDisplay()
        {
            // The upgrader shows download progress with this (UpgraderForm.cs:407).
            Assert.Equal("1.50 KB", FileSize.GetFormatSize(1536));
        }

        [Fact]
        public void CopiesATreeOverwritingFilesAlreadyThere()
        {
            var src = In("src");
            var dst = In("out", "dst");
            Directory.CreateDirectory(Path.Combine(src, "empty"));
            Directory.CreateDirectory(dst);
            File.WriteAllText(Path.Combine(src, "a.txt"), "new");
            Write("src/sub/deep/b.bin", 7);
            // The destination already holds an a.txt with other text, so the check after the copy
            // shows CopyTo overwrites existing files rather than skipping them or failing.
            File.WriteAllText(Path.Combine(dst, "a.txt"), "old");

            new DirectoryCopier(src).CopyTo(dst);

            Assert.Equal("new", File.ReadAllText(Path.Combine(dst, "a.txt")));
            Assert.Equal(7, new FileInfo(Path.Combine(dst, "sub", "deep", "b.bin")).Length);
            // The empty source folder is recreated too, so the copy walks directories and not only
            // the files it finds.
            Assert.True(Directory.Exists(Path.Combine(dst, "empty")));
            // A missing source folder is reported as FileNotFoundException, not
            // DirectoryNotFoundException.
            Assert.Throws<FileNotFoundException>(() => new DirectoryCopier(In("none")).CopyTo(dst));
        }
    }
}

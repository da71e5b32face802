/*
 * Writes a zip archive step by step through one ZipOutputStream kept between calls. Begin creates
 * the file, ZipFile and ZipFolder add entries, SetComment sets the archive comment, and End closes
 * the stream to finish the archive. Each entry is named by its path relative to BaseDir,
 * optionally under an owner folder. Each entry also carries a CRC computed from the whole file,
 * which is read into memory. GetRelativePathEx compares paths segment by segment, while
 * GetRelativePath and GetDirs are standalone string helpers.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace X.AliFaFa.Funcs.Zip
{
    public class FileZiper
    {
        /// <summary>
        /// BaseDir
        /// </summary>
        public String BaseDir { get; set; }

        /// <summary>
        /// Crc32,数据校验器
        /// </summary>
        private Crc32 crc;

        /// <summary>
        /// 压缩包流
        /// </summary>
        private ZipOutputStream zipStream;

        /// <summary>
        ///  开始压缩文件
        /// </summary>
        public void Begin(String zipPath)
        {
            // Begin must come first, because SetComment, ZipFile and End all use the stream and
            // CRC created here; a second call replaces the stream this instance writes to.
            crc = new Crc32();
            FileStream fstream = File.Create(zipPath);
            zipStream = new ZipOutputStream(fstream);
            zipStream.SetLevel(6);
        }

        /// <summary>
        /// 设定压缩包的注释
        /// </summary>
        /// <param name="comment">注释信息</param>
        public void SetComment(String comment)
        {
            zipStream.SetComment(comment);
        }

        /// <summary>
        /// 结束压缩文件,使用之后会自动flush压缩包中的文件(所以在达到程序结束之前需要确保文件正常关闭,否则zip包中的文件时糟糕的)
        /// </summary>
        public void End()
        {
            // Closing the ZipOutputStream closes the open entry, if any, writes the archive's
            // central directory and closes the underlying file, so an archive whose End is never
            // reached cannot be read.
            zipStream.Close();
        }

        /// <summary>
        ///     Zip压缩文件
        /// </summary>
        /// <param name="path">待压缩的文件的路径全名</param>
        /// <param name="owner"></param>
        public void ZipFile(String path, String owner)
        {
            using (FileStream fileStream = File.OpenRead(path))
            {
                // The whole file is read into one buffer so that its CRC and size can be set on
                // the entry before PutNextEntry writes the header.
                var buffer = new Byte[fileStream.Length];
                fileStream.Read(buffer, 0, (Int32) fileStream.Length);
                // BaseDir must be set before files are added, because GetRelativePathEx passes it
                // to Path.GetFullPath, which rejects null.
                String relativePath = GetRelativePathEx(BaseDir, path);
                if (!String.IsNullOrEmpty(owner))
                {
                    // An owner folder is added only to relative names; a file on another drive
                    // keeps its absolute path, which this check leaves without a prefix.
                    if (!Path.IsPathRooted(relativePath))
                    {
                        relativePath = Path.Combine(owner, relativePath);
                    }
                }
                var entry = new ZipEntry(relativePath)
                    {
                        DateTime = DateTime.Now,
                        Size = fileStream.Length
                    };
                // The shared checksum is reset for every file so that values do not carry over
                // between entries.
                crc.Reset();
                crc.Update(buffer);
                entry.Crc = crc.Value;
                zipStream.PutNextEntry(entry);
                zipStream.Write(buffer, 0, (Int32)fileStream.Length);
                fileStream.Close();
            }
        }

        /// <summary>
        /// 获取相对路径
        /// </summary>
        /// <param name="baseDir">baseDir</param>
        /// <param name="path">path</param>
        /// <returns>相对路径</returns>
        public static String GetRelativePathEx(string baseDir, string path)
        {
            baseDir = Path.GetFullPath(baseDir);
            path = Path.GetFullPath(path);
            
            // Paths on different roots, e.g. C:\ and D:\, have no relative form, so the absolute
            // target path is returned.
            if (String.Compare(Path.GetPathRoot(baseDir), Path.GetPathRoot(path), true) != 0)
            {
                return path;
            }

            // Backslashes and slashes separate segments, and empty pieces from doubled or trailing
            // separators are dropped before comparing.
            String[] baseParts = baseDir.Split('\\', '/');
            String[] pathParts = path.Split('\\', '/');
            var baseSegments = new List<String>(baseParts);
            var pathSegments = new List<String>(pathParts);

            var trimmed = new List<String>(3);
            foreach (var item in baseSegments)
            {
                var trim = item.Trim();
                if (string.IsNullOrEmpty(trim))
                {
                    continue;
                }
                trimmed.Add(trim);
            }
            baseSegments = trimmed;

            trimmed = new List<String>(3);
            foreach (var item in pathSegments)
            {
                var trim = item.Trim();
                if (string.IsNullOrEmpty(trim))
                {
                    continue;
                }
                trimmed.Add(trim);
            }
            pathSegments = trimmed;

            if (pathParts.Length == 0 || baseParts.Length == 0)
            {
                return path;
            }


            String relativePath = "";
            Boolean isBack = false; //目录已经出现偏离,所以不能进行原目录对比了
            // Leading segments that match, ignoring case, are removed from both lists; from the
            // first mismatch on, every remaining base segment adds one "..". For base C:\a\b and
            // path C:\a\c\f.txt, C: and a match and b differs, giving ".."; the leftover c and
            // f.txt then give "..\c\f.txt".
            while (baseSegments.Count > 0)
            {
                String baseSegment = baseSegments[0];
                baseSegments.RemoveAt(0);
                if (isBack)
                {
                    relativePath = Path.Combine(relativePath, "..");
                    continue;
                }
                // Running out of target segments while base segments remain, as when the target is
                // an ancestor of the base, also steps up one level per remaining segment.
                if (pathSegments.Count == 0)
                {
                    relativePath = Path.Combine(relativePath, "..");
                    continue;
                }
                if (string.Compare(baseSegment, pathSegments[0], true) == 0)
                {
                    pathSegments.RemoveAt(0);
                    continue;
                }
                relativePath = Path.Combine(relativePath, "..");
                //当两个目录不同的时候目录要向上退一级
                isBack = true;
            }

            // Whatever target segments remain are appended; a file directly below the base, e.g.
            // C:\a\f.txt against C:\a, returns just "f.txt".
            while (pathSegments.Count > 0)
            {
                relativePath = Path.Combine(relativePath, pathSegments[0]);
                pathSegments.RemoveAt(0);
            }

            return relativePath;
        }

        /// <summary> 
        /// 获取相对路径
        /// </summary> 
        /// <param name="strPath1">绝对路径1</param> 
        /// <param name="strPath2">绝对路径2</param> 
        /// <returns>相对路径</returns> 
        public static String GetRelativePath(String strPath1, String strPath2)
        {
            // An empty first path leaves the second unchanged.
            if (String.IsNullOrEmpty(strPath1))
            {
                return strPath2;
            }

            if (!strPath1.EndsWith(@"\"))
            {
                strPath1 += @"\";
            }

            // nPos ends at the length of the longest prefix ending in a backslash that both paths
            // share, ignoring case. For "C:\a\b" and "C:\a\c\f.txt", the first path becomes
            // "C:\a\b\"; "C:\" and "C:\a\" match but "C:\a\b\" does not, so nPos is 5.
            int nPos = -1;
            int i = strPath1.IndexOf('\\');
            for (; i >= 0; i = strPath1.IndexOf('\\', i))
            {
                i++;
                if (0 != String.Compare(strPath1, 0, strPath2, 0, i, true))
                {
                    break;
                }

                nPos = i;
            }

            if (nPos >= 0)
            {
                strPath2 = strPath2.Substring(nPos);
                // One "..\" is prepended for each backslash left in the first path after the
                // shared prefix. In the example the tail is "b\", so "c\f.txt" becomes
                // "..\c\f.txt". With no shared prefix at all, the second path is returned as
                // given.
                i = strPath1.IndexOf(@"\", nPos);
                for (; i >= 0; i = strPath1.IndexOf(@"\", i + 1))
                {
                    strPath2 = @"..\" + strPath2;
                }
            }
            return strPath2;
        }

        /// <summary>
        /// 拆分路径中的各级目录名
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        protected static List<String> GetDirs(String dir)
        {
            // Splits on both separator kinds and drops blank pieces, e.g. "a\ b//c" gives a, b and
            // c.
            String[] array = dir.Split(new[] { '\\', '/' });
            var list = new List<String>(3);

            foreach (var item in array)
            {
                var trim = item.Trim();
                if (string.IsNullOrEmpty(trim))
                {
                    continue;
                }
                list.Add(trim);
            }
            return list;
        }


        /// <summary>
        /// 压缩指定文件夹的所有内容
        /// </summary>
        /// <param name="folder">指定压缩文件夹</param>
        /// <param name="owner"></param>
        /// <param name="includeSubDir"></param>
        public void ZipFolder(String folder, String owner, Boolean includeSubDir)
        {
            // A folder's files are added before its subfolders. Every entry is named relative to
            // BaseDir rather than to the folder passed in, so nested calls keep the full directory
            // structure below BaseDir.
            var fileNames = Directory.GetFiles(folder);
            foreach (var file in fileNames)
            {
                ZipFile(file, owner);
            }

            if (!includeSubDir)
            {
                return;
            }

            var subFolders = Directory.GetDirectories(folder);
            foreach (var subFolder in subFolders)
            {
                ZipFolder(subFolder, owner, true);
            }
        }
    }
}

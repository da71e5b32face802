/*
 * Extracts zip archives with SharpZipLib and reads an archive's comment. UnZip streams entries one
 * at a time through ZipInputStream and creates each directory before writing the files in it. It
 * uses IsUnderRoot to skip any entry whose resolved path falls outside the extraction folder.
 * Existing files are kept or replaced according to overWrite, and a password is applied only when
 * one is given.
 */
using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

namespace X.AliFaFa.Funcs.Zip
{
    public class FileUnZiper
    {
        /// <summary>
        /// 获取zip文件的注释
        /// </summary>
        /// <param name="zipFileName">zip文件名</param>
        /// <returns></returns>
        public static String GetZipFileComment(String zipFileName)
        {
            // Any failure, including a missing or damaged file, yields an empty string, so an
            // archive without a comment cannot be told apart from an unreadable one.
            try
            {
                using (var file = new ZipFile(zipFileName))
                {
                    return file.ZipFileComment;
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Extracts without a password and replaces existing files.
        /// </summary>
        public static void UnZip(String zipFileName, String extractLocation)
        {
            UnZip(zipFileName, extractLocation, null, true);
        }

        public static void UnZip(String zipFileName, String extractLocation, String password, Boolean overWrite)
        {
            if (!Directory.Exists(extractLocation))
            {
                Directory.CreateDirectory(extractLocation);
            }

            // The root gets a trailing separator so that a sibling folder sharing its prefix, e.g.
            // C:\out2 against C:\out, fails the prefix test in IsUnderRoot.
            var extractRoot = Path.GetFullPath(extractLocation);
            if (!extractRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                extractRoot += Path.DirectorySeparatorChar;
            }

            using (FileStream fsInput = File.OpenRead(zipFileName))
            {
                using (var zipStream = new ZipInputStream(fsInput))
                {
                    if (!String.IsNullOrEmpty(password))
                    {
                        zipStream.Password = password;
                    }
                    while (true)
                    {
                        ZipEntry entry = zipStream.GetNextEntry();
                        if (entry == null)
                        {
                            break;
                        }

                        String folder;
                        var fileName = String.Empty;
                        if (entry.IsDirectory)
                        {
                            folder = entry.Name;
                        }
                        else if (entry.IsFile)
                        {
                            folder = Path.GetDirectoryName(entry.Name);
                            fileName = Path.GetFileName(entry.Name);
                        }
                        else
                        {
                            // Entries that are neither a directory nor a file are skipped.
                            continue;
                        }

                        //如果文件夹为绝对路径,那么须要提前处理路径中的 ：
                        if (Path.IsPathRooted(folder))
                        {
                            // Replacing the colon with a full-width one turns a drive path such as
                            // "C:\a" into "C：\a", which is no longer rooted and so lands under the
                            // extraction folder. A rooted name without a colon, such as "\a",
                            // stays rooted; Path.Combine returns it unchanged and the check below
                            // skips it.
                            folder = folder.Replace(':', '：');
                        }

                        var directoryPath = Path.Combine(extractLocation, folder);
                        if (!IsUnderRoot(extractRoot, directoryPath))
                        {
                            continue;
                        }
                        //在指定的路径创建文件夹(每次都要判断是否存在,否则会报错误,因为文件可能会在子文件夹中)
                        if (!Directory.Exists(directoryPath))
                        {
                            Directory.CreateDirectory(directoryPath);
                        }
                        if (!String.IsNullOrEmpty(fileName))
                        {
                            //只有对文件进行拷贝的时候才需要考虑是否需要重写文件这一问题
                            var targetFile = Path.Combine(directoryPath, fileName);
                            // The file path is checked on its own, since a file name such as ".."
                            // would resolve to the parent of directoryPath.
                            if (!IsUnderRoot(extractRoot, targetFile))
                            {
                                continue;
                            }

                            // With overWrite false an existing file is left alone, though its
                            // directory was still created above.
                            if (File.Exists(targetFile))
                            {
                                if (overWrite == false)
                                {
                                    continue;
                                    //如果，不强制更新的话，那么如果改送文件已经存在，那么就不需要拷贝。
                                }
                            }
                            // An entry whose sizes follow its data (a streamed writer's) has no length yet.
                            var unzipFileSize = entry.Size >= 0 ? entry.Size : 2048;
                            using (FileStream fileOutput = File.Create(targetFile))
                            {
                                // The buffer is at most 2048 bytes, and smaller when the known
                                // length is smaller. Reading continues until the stream for the
                                // current entry returns zero.
                                Byte[] data = unzipFileSize > 2048 ?
                                    new Byte[2048] :
                                    new Byte[unzipFileSize];

                                while (true)
                                {
                                    Int32 size = zipStream.Read(data, 0, data.Length);
                                    if (size <= 0)
                                    {
                                        break;
                                    }
                                    unzipFileSize -= size;

                                    fileOutput.Write(data, 0, size);
                                }
                                fileOutput.Close();
                            }
                        }
                    }
                }
                fsInput.Close();
            }
        }

        /// <summary>
        /// Compares full paths that end in a separator, ignoring case, so the root itself counts as
        /// under the root and "C:\OUT\x" matches the root "C:\out\".
        /// </summary>
        private static Boolean IsUnderRoot(String root, String path)
        {
            var fullPath = Path.GetFullPath(path);
            if (!fullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullPath += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}

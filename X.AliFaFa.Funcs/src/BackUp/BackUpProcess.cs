/*
 * Backs up a program installation into a zip archive and stages an archive's contents for upgrade.
 * ZipAliFaFa writes the install folder, and each subfolder of its Datas folder, under a single
 * AliFaFa root inside the zip. UnZipAliFaFa expects that same root when extracting, and copies its
 * contents into the AliFaFaUpFiles folder inside the install rather than over the install itself.
 * GetBackUpFiles lists the archives that the timestamped overload has saved in the AliFaFaBackUp
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using X.AliFaFa.Funcs.Zip;

namespace X.AliFaFa.Funcs.BackUp
{
    public abstract class BackUpProcess
    {
        /// <summary>
        /// 阿里发发的升级文件目录
        /// </summary>
        public const string AliFaFaUpFolderName = "AliFaFaUpFiles";
        /// <summary>
        /// 阿里发发备份文件夹名称
        /// </summary>
        const string BackFolderName = "AliFaFaBackUp";
        const string AliFaFaZipRootName = "AliFaFa";
        /// <summary>
        /// 在指定的阿里发发安装路径中解压备份
        /// </summary>
        public static void UnZipAliFaFa(string aliFaFaPath, string zipFileName){
            // A random folder under the temp path keeps each extraction apart from earlier ones.
            string tempPath = Path.Combine(Path.GetTempPath(),Path.GetRandomFileName());
            try{
                FileUnZiper.UnZip(zipFileName, tempPath);
                string unZipPath = Path.Combine(tempPath, AliFaFaZipRootName);
                // An archive without the AliFaFa root folder, such as one not made by ZipAliFaFa,
                // is rejected before the staging folder is touched.
                if (!Directory.Exists(unZipPath)) throw new ApplicationException("没有找到阿里发发升级文件");

                var upFolderPath = Path.Combine(aliFaFaPath, AliFaFaUpFolderName);
                // Earlier staged files are removed, so the staging folder ends up holding only
                // this archive's contents.
                if (Directory.Exists(upFolderPath)) Directory.Delete(upFolderPath,true);

                Directory.CreateDirectory(upFolderPath);
                CopyDir(unZipPath, upFolderPath,true);
            }
            finally{
                if (Directory.Exists(tempPath))
                    Directory.Delete(tempPath, true);
            }
        }

        /// <summary>
        /// 得到指定阿里发发路径下的所有备份文件
        /// </summary>
        public static string[] GetBackUpFiles(string aliFaFaPath){
            var backPath = Path.Combine(aliFaFaPath, BackFolderName);
            // A missing backup folder means there are no backups yet, so an empty array is
            // returned instead of an error.
            if (!Directory.Exists(backPath)) return new string[0];
            // In name order, which is time order (a directory lists in its own order on Linux).
            return Directory.GetFiles(backPath, "*.zip").OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// 为指定的阿里发发版本创建一个备份,备份生成在阿里发发安装路径下的AliFaFaBackUp目录中
        /// </summary>
        public static void ZipAliFaFa(string aliFaFaPath, string comment){
            string backUpPath = Path.Combine(aliFaFaPath, BackFolderName);
            // Zero-padded fields from year down to seconds make the file names sort in creation
            // order.
            string zipFileName = Path.Combine(backUpPath, DateTime.Now.ToString("yyyy年MM月dd日 HH时mm分ss秒") + ".zip");
            ZipAliFaFa(aliFaFaPath, zipFileName, comment);
        }
        /// <summary>
        /// 为指定的阿里发发版本创建一个备份,备份生成的文件路径存放在zipPath中
        /// </summary>
        public static void ZipAliFaFa(string aliFaFaPath, string zipPath, string comment){
            if (string.IsNullOrEmpty(aliFaFaPath) || !Directory.Exists(aliFaFaPath)) throw new FileNotFoundException("阿里发发安装路径不存在", aliFaFaPath);
            var zipFileDir = Path.GetDirectoryName(zipPath);
            if (!Directory.Exists(zipFileDir)) Directory.CreateDirectory(zipFileDir);

            // BaseDir is the install folder. Calls go Begin, then the optional SetComment, then
            // the ZipFolder calls, then End; End is not reached if an earlier call throws.
            FileZiper ziper = new FileZiper() { BaseDir = aliFaFaPath };
            ziper.Begin(zipPath);
            if (!string.IsNullOrEmpty(comment)) ziper.SetComment(comment);
            ziper.ZipFolder(aliFaFaPath, AliFaFaZipRootName, false);
            var dataPath = Path.Combine(aliFaFaPath, "Datas");
            if (Directory.Exists(dataPath)){
                var dirNames = Directory.GetDirectories(dataPath);
                // Each direct subfolder of Datas gets its own ZipFolder call under the same root
                // name.
                foreach (var dir in dirNames)
                    ziper.ZipFolder(dir, AliFaFaZipRootName,false);
            }
            ziper.End();
        }

        #region private
        /// <summary>
        /// Recursively mirrors sDir into tDir, creating tDir as needed and overwriting files of the
        /// same name; a missing source folder is a silent no-op. Subfolders are followed only when
        /// copySubDir is true, and each one is copied into a folder of the same name under tDir.
        /// </summary>
        static void CopyDir(string sDir, string tDir,bool copySubDir){
            if (!Directory.Exists(sDir)) return;
            if (!Directory.Exists(tDir)) Directory.CreateDirectory(tDir);
            string[] files = Directory.GetFiles(sDir);
            foreach (string file in files){
                var targetFile = Path.Combine(tDir, Path.GetFileName(file));
                File.Copy(file, targetFile,true);
            }

            if (!copySubDir) return;
            string[] dirs = Directory.GetDirectories(sDir);
            foreach (string subDir in dirs){
                string subPath = Path.GetFullPath(subDir);
                while (subPath.EndsWith("\\"))
                    subPath = subDir.Remove(subPath.Length - 1);
                string name = Path.GetFileName(subPath);
                subPath = Path.Combine(tDir, name);
                CopyDir(subDir, subPath,copySubDir);
            }
        }
        #endregion
    }
}

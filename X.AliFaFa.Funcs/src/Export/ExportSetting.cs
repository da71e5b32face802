/*
 * Exports an account's settings as a folder holding three things: a copy of the user database, an
 * Updata.xml from ImportInfo.SaveToFile, and every file from the program's Updater folder. They
 * are placed together so that ImportSetting, which reads both the XML and the database from its
 * own base directory, finds them side by side.
 */
using System;
using System.IO;
using System.Xml.XPath;
using System.Data.OleDb;
using System.Windows.Forms;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.AliProduct;
using X.AliFaFa.Funcs.RegPath;

namespace X.AliFaFa.Funcs.Export
{
    public abstract class ExportSetting
    {
        public static void ExportSettingFile(ImportInfo info, string filePath){
            if (File.Exists(filePath)) File.Delete(filePath);

            // The output goes to a folder named after filePath without its extension; for example,
            // out\plan.zip gives the folder out\plan.
            string updateDirPath = Path.Combine(Path.GetDirectoryName(filePath),Path.GetFileNameWithoutExtension(filePath));
            if (!Directory.Exists(updateDirPath)) Directory.CreateDirectory(updateDirPath);

            string dbPath = Path.Combine(updateDirPath, info.DbName);
            // Overwrites a database of the same name left there by an earlier export.
            File.Copy(AliFaFaPath.UserDataBaseFilePath,dbPath,true);

            string upFile = Path.Combine(updateDirPath, "Updata.xml");
            ImportInfo.SaveToFile(info, upFile);

            CopyParamsToDir(updateDirPath);
        }

        public static void CopyParamsToDir(string saveDir){
            string updaterDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater");
            string[] files = Directory.GetFiles(updaterDir);
            foreach (string file in files){
                string dstFile = Path.Combine(saveDir, Path.GetFileName(file));
                File.Copy(file, dstFile,true);
            }
        }

    }
}

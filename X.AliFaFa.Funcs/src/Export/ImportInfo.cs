/*
 * Describes one settings import and moves it to and from an Updata.xml file. NormalInfo carries
 * the version, time, account name and memo; Settings carries the database file name and the flags
 * that choose which tables ImportSetting copies and whether it clears them first. SaveToFile
 * writes every field. LoadFromFile requires the Version and AliName elements and fills the rest
 * from whatever is present; UpPath is filled by looking up the account rather than read from the
 * file.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.RegPath;

namespace X.AliFaFa.Funcs.Export
{
    /// <summary>
    /// 计划更新的描述对象
    /// </summary>
    public class ImportInfo
    {
        /// <summary>
        /// 发生计划更新的帐号name
        /// </summary>
        public string AliName { get; set; }
        /// <summary>
        /// 更新完成时间的描述
        /// </summary>
        public DateTime UpDateTime { get; set; }
        /// <summary>
        /// 更新到的路径
        /// </summary>
        public string UpPath { get; set; }
        /// <summary>
        /// 更新的格式的版本
        /// </summary>
        public int Version { get; set; }

        public bool UpProduct { get; set; }

        public bool UpReporst { get; set; }

        public bool UpKeyWord { get; set; }

        /// <summary>
        /// When true, ImportSetting empties each chosen target table before copying; when false, it
        /// replaces only the rows whose ID appears in the source.
        /// </summary>
        public bool CleanAndUpdate { get; set; }

        /// <summary>
        /// File name of the database copy, resolved beside Updata.xml both on export and on import.
        /// </summary>
        public string DbName { get; set; }

        public string Memo { get; set; }


        public static ImportInfo LoadFromFile(string infoPath){
            if (!File.Exists(infoPath)) throw new ApplicationException("更新配置文件不存在");
            XPathDocument doc;
            // DTD content is rejected, and no external resource is resolved while parsing.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(infoPath, settings))
                doc = new XPathDocument(reader);
            XPathNavigator nav = doc.CreateNavigator();
            XPathNavigator xVer = nav.SelectSingleNode("/UpdataInfo/NormalInfo/Version");
            // Only the presence of Version is checked; its value is ignored and the version 1
            // reader is always used.
            if (xVer == null) throw new ApplicationException("未找到配置文件的版本号");

            return LoadImportInfoV1(nav);
        }


        #region Private



        private static ImportInfo LoadImportInfoV1(XPathNavigator xPath){
            ImportInfo info = new ImportInfo() { Version = 1 };
            XPathNavigator xAliName = xPath.SelectSingleNode("/UpdataInfo/NormalInfo/AliName");
            if (xAliName == null || string.IsNullOrEmpty(xAliName.Value))
                throw new ApplicationException("未找到帐号信息");
            info.AliName = xAliName.Value;
            XPathNavigator xDateTime = xPath.SelectSingleNode("/UpdataInfo/NormalInfo/DateTime");
            // A missing or unparseable time leaves MinValue. TryParse uses the current culture, as
            // does the ToString in SaveToFile, so the time reads back only when both run under
            // compatible cultures.
            info.UpDateTime = DateTime.MinValue;
            if (xDateTime != null){
                DateTime upDateTime;
                if (DateTime.TryParse(xDateTime.Value, out upDateTime))
                    info.UpDateTime = upDateTime;
            }

            XPathNavigator xMemo = xPath.SelectSingleNode("/UpdataInfo/NormalInfo/Memo");
            if (xMemo != null) info.Memo = xMemo.Value;

            XPathNavigator dbName = xPath.SelectSingleNode("/UpdataInfo/Settings/DbName");
            if (dbName != null) info.DbName = dbName.Value;
            bool value;
            // Flags that are absent from the file or not parseable as a boolean stay false;
            // bool.TryParse accepts the True and False that SaveToFile writes.
            XPathNavigator xFlag = xPath.SelectSingleNode("/UpdataInfo/Settings/UpProduct");
            if (xFlag != null && bool.TryParse(xFlag.Value, out value))
                info.UpProduct = value;

            xFlag = xPath.SelectSingleNode("/UpdataInfo/Settings/UpKeyWord");
            if (xFlag != null && bool.TryParse(xFlag.Value, out value))
                info.UpKeyWord = value;

            xFlag = xPath.SelectSingleNode("/UpdataInfo/Settings/UpReporst");
            if (xFlag != null && bool.TryParse(xFlag.Value, out value))
                info.UpReporst = value;

            xFlag = xPath.SelectSingleNode("/UpdataInfo/Settings/CleanAndUpdate");
            if (xFlag != null && bool.TryParse(xFlag.Value, out value))
                info.CleanAndUpdate = value;
            // UpPath is never read from the file; it comes from PathManager, looked up by the
            // account name.
            info.UpPath = PathManager.GetRunPathFromReg(info.AliName);

            return info;
        }
        #endregion

        public static void SaveToFile(ImportInfo info, string filePath)
        {
            if(info == null) throw new ApplicationException("更新信息参数非法");

            // Deleting first matters because File.OpenWrite does not truncate, so a shorter
            // document written over an older file would leave the old file's tail behind.
            if (File.Exists(filePath)) File.Delete(filePath);
            using(FileStream fs = File.OpenWrite(filePath)){
                using(XmlWriter writer = XmlWriter.Create(fs)){
                    if(writer == null) throw new ApplicationException("创建信息写入器失败");

                    writer.WriteStartElement("UpdataInfo");

                    writer.WriteStartElement("NormalInfo");
                    // The Version property is written as it stands, though loading always yields
                    // 1.
                    writer.WriteElementString("Version", info.Version.ToString());
                    writer.WriteElementString("DateTime", info.UpDateTime.ToString());
                    writer.WriteElementString("AliName", info.AliName);
                    writer.WriteElementString("Memo", info.Memo);
                    writer.WriteEndElement();

                    writer.WriteStartElement("Settings");
                    writer.WriteElementString("DbName", info.DbName);
                    writer.WriteElementString("UpProduct", info.UpProduct.ToString());
                    writer.WriteElementString("UpKeyWord", info.UpKeyWord.ToString());
                    writer.WriteElementString("UpReporst", info.UpReporst.ToString());
                    writer.WriteElementString("CleanAndUpdate", info.CleanAndUpdate.ToString());
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                    writer.Close();
                }
                fs.Close();
            }
        }
    }
}

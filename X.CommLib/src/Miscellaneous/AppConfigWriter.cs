/*
 * Adds in-memory writes to AppConfigReader. SetAppValue adds or updates a key and DeleteValue
 * removes one, both under the same SyncRoot lock as reads. Nothing reaches disk until Save writes
 * the Configuration back.
 */
using System;
using System.IO;

namespace X.CommLib.Miscellaneous
{
    /// <summary>
    /// 修改或写入程序配置文件帮助类
    /// </summary>
    public class AppConfigWriter : AppConfigReader
    {
        private static void Test()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "AppTest");
            var appFile = string.Format("{0}.config", path);
            try
            {
                // The companion file without ".config" must exist before the writer is built,
                // because LoadConfiguration requires it.
                File.WriteAllText(path, "为了测试而创建");

                var writer = new AppConfigWriter(appFile);
                writer.SetAppValue("test", 1);
                writer.SetAppValue("test", 2);
                writer.SetAppValue("test", 3);
                writer.SetAppValue("test", 4);

                writer.SetAppValue("test2", 21);
                writer.SetAppValue("test2", 22);
                writer.SetAppValue("test2", 23);
                // After these calls, only "test" with the value "4" remains and is saved; "test2"
                // is removed before Save.
                writer.DeleteValue("test2");
                writer.Save();
            }
            finally
            {
                // Only the companion file is deleted; the saved .config file stays on disk.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
        /// <summary>
        /// 写入当前程序的配置文件：System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile
        /// </summary>
        public AppConfigWriter()
        {
        }

        /// <summary>
        /// 初始读取指定的配置文件
        /// </summary>
        /// <param name="appPath"></param>
        public AppConfigWriter(string appPath)
            : base(appPath)
        {
        }

        /// <summary>
        /// 设置键的值
        /// </summary>
        /// <param name="keyName">项名</param>
        /// <param name="value">项的新值，如果为null则自动转换为空字符串</param>
        public void SetAppValue(string keyName, Object value)
        {
            // Null becomes an empty string; other values are stored as their ToString text, so 4
            // becomes "4".
            SetAppValue(keyName, value == null ? string.Empty : value.ToString());
        }

        /// <summary>
        /// 设置键的值
        /// </summary>
        /// <param name="keyName">项名</param>
        /// <param name="value">项的新值</param>
        public void SetAppValue(string keyName, string value)
        {
            lock (SyncRoot)
            {
                // Checking the indexer first keeps a single entry per key: new keys are added, and
                // existing ones have their value replaced.
                if (AppSettings[keyName] == null)
                {
                    AppSettings.Add(keyName, value);
                }
                else
                {
                    AppSettings[keyName].Value = value;
                }
            }
        }

        /// <summary>
        /// 删除指定的项
        /// </summary>
        public void DeleteValue(String keyName)
        {
            lock (SyncRoot)
            {
                AppSettings.Remove(keyName);
            }
        }
        

        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            // Writes the modified configuration to its file, and unsaved changes are lost without
            // this call.
            Configuration.Save();
        }
    }
}

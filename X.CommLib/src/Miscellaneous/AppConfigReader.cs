/*
 * Reads appSettings from a System.Configuration Configuration, either the running program's or one
 * opened for a given .config file. It converts string values into typed results with a caller
 * default. Every typed getter funnels through GetAppValue, which looks up the key under the
 * SyncRoot lock and applies a converter. A missing key and an unparsable value both yield the
 * default. SyncRoot and Configuration are shared with subclasses such as AppConfigWriter, which
 * adds writes and Save.
 */
using System;
using System.Configuration;
using System.IO;

namespace X.CommLib.Miscellaneous
{
    /// <summary>
    /// 程序配置文件帮助类
    /// </summary>
    public class AppConfigReader
    {
        /// <summary>
        /// One lock per instance, also taken by AppConfigWriter, so lookups, additions and removals
        /// on the same settings collection do not interleave.
        /// </summary>
        protected readonly Object SyncRoot = new Object();

        /// <summary>
        /// 初始读取指定的配置文件
        /// </summary>
        /// <param name="configuration"></param>
        protected AppConfigReader(Configuration configuration)
        {
            Configuration = configuration;
        }

        /// <summary>
        /// 初始读取指定的配置文件
        /// </summary>
        public AppConfigReader(string appFile) : this(LoadConfiguration(appFile))
        {
        }

        /// <summary>
        /// 初始读取当前程序的配置文件：System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile
        /// </summary>
        public AppConfigReader() : this(LoadCurrentConfiguration())
        {
        }

        protected readonly Configuration Configuration;

        /// <summary>
        /// 其中的所有键
        /// </summary>
        public string[] AllKeys
        {
            get
            {
                // The keys reflect the in-memory configuration, including changes made by a writer
                // that have not been saved.
                return AppSettings.AllKeys;
            }
        }

        protected KeyValueConfigurationCollection AppSettings
        {
            get { return Configuration.AppSettings.Settings; }
        }

        /// <summary>
        /// 取键对应的int值
        /// </summary>
        /// <param name="keyName">键名称</param>
        /// <param name="defValue">默认值</param>
        public int GetAppInt(string keyName, int defValue)
        {
            return GetAppValue(keyName, input =>
            {
                int result;
                // The default is returned both when the key is missing and when the text fails to
                // parse: "42" gives 42 and "abc" gives defValue.
                return int.TryParse(input, out result) ? result : defValue;
            }, defValue);
        }

        /// <summary>
        /// 取键对应的uint值
        /// </summary>
        /// <param name="keyName">键名称</param>
        /// <param name="defValue">默认值</param>
        public uint GetAppUint(string keyName, uint defValue)
        {
            return GetAppValue(keyName, input =>
            {
                uint result;
                // Negative text such as "-1" fails to parse as uint and falls back to defValue.
                return uint.TryParse(input, out result) ? result : defValue;
            }, defValue);
        }

        /// <summary>
        /// 取键对应的双精度浮点数
        /// </summary>
        /// <param name="keyName">键名称</param>
        /// <param name="defValue">默认值</param>
        public double GetAppDouble(string keyName, double defValue)
        {
            return GetAppValue(keyName, input =>
            {
                double result;
                // Parsing uses the current culture, so the accepted decimal separator depends on
                // the machine locale.
                return Double.TryParse(input, out result) ? result : defValue;
            }, defValue);
        }

        /// <summary>
        /// 取键对应的字符
        /// </summary>
        /// <param name="keyName">键名称</param>
        /// <param name="defValue">默认值</param>
        public string GetAppString(string keyName, string defValue = "")
        {
            // Missing keys give "" by default, and a present key with an empty value also gives
            // "".
            return GetAppValue(keyName, input => input, defValue);
        }

        /// <summary>
        /// 取键对应的TimeSpan值(使用秒时)
        /// </summary>
        /// <param name="keyName">键名称</param>
        /// <param name="defValue">默认值</param>
        public TimeSpan GetAppTimSpan(string keyName, TimeSpan defValue)
        {
            // The value is read as seconds: "90" gives 1 minute 30 seconds and "1.5" gives 1.5
            // seconds. The default is passed through TotalSeconds and converted back.
            return TimeSpan.FromSeconds(GetAppDouble(keyName, defValue.TotalSeconds));
        }

        /// <summary>
        /// 取键对应的bool值
        /// </summary>
        /// <param name="keyName">键名称</param>
        /// <param name="defValue">默认值</param>
        public bool GetAppBool(string keyName, bool defValue = false)
        {
            return GetAppValue(keyName, input =>
            {
                bool result;
                // bool.TryParse accepts only "true" or "false" in any case; text such as "1" or
                // "yes" gives defValue.
                return bool.TryParse(input, out result) ? result : defValue;
            }, defValue);
        }

        /// <summary>
        /// 获取指定键的值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="keyName"></param>
        /// <param name="converter"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public T GetAppValue<T>(string keyName, Converter<string, T> converter, T defValue = default(T))
        {
            lock (SyncRoot)
            {
                // The settings indexer returns null for an absent key, and that is the signal for
                // using defValue.
                var setting = AppSettings[keyName];
                // The converter runs only when the key exists, and any exception it throws reaches
                // the caller.
                return setting == null ? defValue : converter(setting.Value);
            }
        }

        /// <summary>
        /// 删除指定的项
        /// </summary>
        public void RemoveKey(String keyName)
        {
            lock (SyncRoot)
            {
                // This only changes the in-memory settings; nothing is written unless
                // AppConfigWriter.Save runs.
                AppSettings.Remove(keyName);
            }
        }

        /// <summary>
        /// appFile must be "&lt;program&gt;.config", and a companion file with the same name minus
        /// ".config" must exist beside it. For "dir\Tool.exe.config", appName is "Tool.exe" and
        /// dir\Tool.exe is checked. OpenExeConfiguration is then given that companion path, not the
        /// .config path.
        /// </summary>
        protected static Configuration LoadConfiguration(string appFile = null)
        {
            if (appFile == null)
            {
                return LoadCurrentConfiguration();
            }

            var ext = Path.GetExtension(appFile);
            // The extension check is case-insensitive, so ".CONFIG" is accepted.
            if (string.Compare(ext, ".config", StringComparison.OrdinalIgnoreCase) != 0)
            {
                throw new NotSupportedException("配置文件的后缀必须是.config");
            }

            //查找同名配置文件，使用同名文件作为真正的配置文件读取
            var dir = Path.GetDirectoryName(appFile);
            var appName = Path.GetFileNameWithoutExtension(appFile);
            // A bare ".config" leaves no name to derive the companion file from.
            if (string.IsNullOrEmpty(appName))
            {
                throw new ApplicationException("请输入有效的配置文件名");
            }
            // Without a directory part, the bare name is checked relative to the current
            // directory.
            var orgAppFile = string.IsNullOrEmpty(dir) ? appName : Path.Combine(dir, appName);
            if (!File.Exists(orgAppFile))
            {
                throw new FileNotFoundException("必须要有与配置文件同名的文件", orgAppFile);
            }

            //打开配置文件
            return ConfigurationManager.OpenExeConfiguration(orgAppFile);
        }

        private static Configuration LoadCurrentConfiguration()
        {
            // ConfigurationUserLevel.None opens the running program's own configuration file,
            // without per-user settings.
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }
    }
}

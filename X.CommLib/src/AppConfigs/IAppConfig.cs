using System;
using System.Configuration;

namespace X.CommLib.AppConfigs
{
    /// <summary>
    /// 应用程序配置接口
    /// </summary>
    public interface IAppConfig
    {
        /// <summary>
        /// Get the the names of the application's configuration keys.
        /// </summary>
        string[] AllKeys { get; }

        /// <summary>
        /// Gets a System.Configuration.KeyValueConfigurationCollection that represents the
        ///     contents of the internal configuration file of the manager.
        /// </summary>
        KeyValueConfigurationCollection AppSettings { get; }

        /// <summary>Returns the configured value of the specified keyName of type Boolean.</summary>
        bool GetAppBool(string keyName, bool defValue = false);
        /// <summary>Returns the configured value of the specified keyName of type double.</summary>
        double GetAppDouble(string keyName, double defValue);
        /// <summary>Returns the configured value of the specified keyName of type Int32.</summary>
        int GetAppInt(string keyName, int defValue);
        /// <summary>Returns the configured value of the specified keyName of type String.</summary>
        string GetAppString(string keyName, string defValue = "");
        /// <summary>Returns the configured value of the specified keyName of type TimeSpan.</summary>
        TimeSpan GetAppTimSpan(string keyName, TimeSpan defValue);

        /// <summary>
        /// The general form of the typed getters. converter turns the stored string into T, and
        /// defValue is the fallback value. defValue defaults to default(T), which is null for
        /// reference types and zero for numeric types.
        /// </summary>
        T GetAppValue<T>(string keyName, Converter<string, T> converter, T defValue = default(T));

        /// <summary>Returns the configured value of the specified keyName of type uint.</summary>
        uint GetAppUint(string keyName, uint defValue);

        /// <summary>
        /// Sets the value for the specified setting only if the setting is included in the <see cref="IAppConfig.AppSettings"/>
        /// </summary>
        void SetAppValue(string keyName, object value);

        /// <summary>
        /// Sets the value for the specified setting only if the setting is included in the <see cref="IAppConfig.AppSettings"/>
        /// </summary>
        void SetAppValue(string keyName, string value);

        /// <summary>
        /// Removes the specified key/value if it exists. No exception is thrown if it doesn't exist.
        /// </summary>
        void DeleteValue(string keyName);

        /// <summary>
        /// Removes the specified key from the AppSettings. No exception is thrown if it doesn't exist.
        /// </summary>
        void RemoveKey(string keyName);

        /// <summary>
        /// 保存配置文件
        /// </summary>
        void Save();
    }
}

/*
 * Records the program's base path in the current user's registry, both as one shared value and per
 * account, and reads it back by account with a fallback to the shared value. Account names are
 * trimmed and lowercased on save and lookup, so " Foo" and "foo" share one key.
 */
using System;
using Microsoft.Win32;

namespace X.AliFaFa.Funcs.RegPath
{
    /// <summary>
    /// 在注册表(HKCU\Software\AliFaFa)中记录阿里发发的运行路径，供导入设置时找到帐号所用的安装目录
    /// </summary>
    public static class PathManager
    {
        const string KeyPath = @"Software\AliFaFa";
        const string RunPathName = "RunPath";

        /// <summary>
        /// 记录当前程序的运行路径
        /// </summary>
        public static void SaveRunPathToReg()
        {
            // CreateSubKey opens or creates the key, so the first save needs no setup; each call
            // overwrites the value.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
                key.SetValue(RunPathName, AliFaFaPath.BasePath);
        }

        /// <summary>
        /// 记录指定帐号使用的运行路径
        /// </summary>
        public static void SaveRunPathToReg(string aliName)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath + @"\Users\" + aliName.Trim().ToLower()))
                key.SetValue(RunPathName, AliFaFaPath.BasePath);
        }

        /// <summary>
        /// 返回指定帐号使用的运行路径；帐号没有记录时返回最近的运行路径，都没有时返回 null
        /// </summary>
        public static string GetRunPathFromReg(string aliName)
        {
            // OpenSubKey gives null for a missing key, so it is checked before the value is read.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath + @"\Users\" + aliName.Trim().ToLower()))
                if (key != null && key.GetValue(RunPathName) != null) return (string)key.GetValue(RunPathName);
            // Falls back to the value written by the parameterless save.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
                return key == null ? null : key.GetValue(RunPathName) as string;
        }
    }
}

/*
 * Stores each account's login record as a binary-serialized LoginUserInfo in that account's folder
 * under the data path. It reads the record back either for one account or by scanning every
 * account folder. SaveAccount and GetAccount build the file path from the account name through
 * AliFaFaPath, then pass it to SaveInfo or LoadInfo, which do the BinaryFormatter work. On the
 * read side, a failure to deserialize becomes null or a skipped entry rather than an exception.
 */
using System;
using System.Collections.Generic;
using X.AliFaFa.Data.User;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
namespace X.AliFaFa.Funcs.Account
{
    /// <summary>
    /// 本地缓存帐户管理类
    /// </summary>
    public class LocalAccountManager
    {
        /// <summary>
        /// The constructor is private because every member is static, so the class is never
        /// instantiated.
        /// </summary>
        private LocalAccountManager()
            : base()
        {
        }
        /// <summary>
        /// 保存配置信息
        /// </summary>
        /// <param name="loginInfo"></param>
        public static void SaveAccount(LoginUserInfo loginInfo)
        {

            // The record goes to DataPath/<AliName>/UserAccout.acc. SaveInfo creates the folder
            // when it is missing, so saving also works for an account that has never been stored.
            string userFilePath = AliFaFaPath.GetUserProfilePath(loginInfo.AliName);
            string filePath = Path.Combine(userFilePath, AliFaFaPath.accountName);
            SaveInfo(loginInfo, filePath);
        }
        public static void CleanAccount(string aliName)
        {
            // The whole profile folder is deleted recursively. In AliFaFaPath's layout that folder
            // also holds the account's database, settings file and notifications, not just the
            // account file. A missing folder is a no-op.
            string userFilePath = AliFaFaPath.GetUserProfilePath(aliName);
            if (!Directory.Exists(userFilePath))
            {
                return;
            }
            Directory.Delete(userFilePath, true);
        }
        /// <summary>
        /// 返回所需要登录的帐户
        /// </summary>
        /// <param name="aliName">阿里帐户名称</param>
        /// <returns></returns>
        public static LoginUserInfo GetAccount(string aliName)
        {
            string userFilePath = AliFaFaPath.GetUserProfilePath(aliName);
            string filePath = Path.Combine(userFilePath, AliFaFaPath.accountName);
            // A missing file returns null before any read. Any exception from deserializing is
            // also mapped to null, so callers treat both cases as "no saved account".
            if (!File.Exists(filePath))
            {
                return null;
            }
            try
            {
                return LoadInfo(filePath);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 读取配置信息
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        protected static LoginUserInfo LoadInfo(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            // Deserialization exceptions are not caught here; the public readers catch them. A
            // payload that deserializes to null, or to some other type, gives null.
            LoginUserInfo setting;
            using (FileStream input = File.OpenRead(path))
            {
                IFormatter formatter = new BinaryFormatter();
                object result = formatter.Deserialize(input);
                if (result == null)
                {
                    return null;
                }
                setting = result as LoginUserInfo;
                if (setting == null)
                {
                    return null;
                }
                input.Close();
            }
            return setting;
        }

        /// <summary>
        /// 保存配置消息
        /// </summary>
        /// <param name="userInfo"></param>
        protected static void SaveInfo(LoginUserInfo userInfo, string path)
        {
            if (userInfo == null)
            {
                throw new ApplicationException("需要保存的设置信息不存在");
            }
            // File.Create needs the parent folder to exist, so the folder is created first.
            // File.Create then truncates any earlier account file, so each save replaces the
            // record instead of appending to it.
            string dirPath = Path.GetDirectoryName(path);
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            using (FileStream output = File.Create(path))
            {
                IFormatter formatter = new BinaryFormatter();
                formatter.Serialize(output, userInfo);
                output.Close();
            }
        }
        /// <summary>
        /// 返回现有帐户
        /// </summary>
        /// <returns></returns>
        public static List<LoginUserInfo> GetAccounts()
        {
            // Each direct subfolder of DataPath counts as one account folder. The 3 is only the
            // initial capacity.
            List<LoginUserInfo> userInfos = new List<LoginUserInfo>(3);

            string usesProfilePath = AliFaFaPath.DataPath;
            // With no data folder yet there are no accounts, and the result is an empty list, not
            // null.
            if (!Directory.Exists(usesProfilePath))
            {
                return userInfos;
            }
            string[] userPaths = Directory.GetDirectories(usesProfilePath);
            foreach (string path in userPaths)
            {
                string filePath = Path.Combine(path, AliFaFaPath.accountName);
                LoginUserInfo userInfo;
                // A folder without an account file yields null and is left out. A folder whose
                // file fails to deserialize is skipped, so one bad folder does not hide the
                // others.
                try
                {
                    userInfo = LoadInfo(filePath);
                }
                catch (Exception)
                {
                    continue;
                }
                if (userInfo != null)
                {
                    userInfos.Add(userInfo);
                }
            }
            return userInfos;
        }
    }
}

/*
 * Computes every file-system location the program uses from one base folder, which defaults to the
 * application's base directory. Per-account data lives under Datas/<account name>/, which holds
 * the account file, UserData.MDB, Settings.xml and a Notifications folder. The log folder and the
 * template database sit directly under the base folder. Properties for the current user resolve
 * through AliFaFaManager.Manager.LoginedUser and throw until a user is logged in. The Get...
 * methods take an explicit account name and work at any time.
 */
using System;
using System.IO;
using System.Windows.Forms;
using X.AliFaFa.Data.User;
namespace X.AliFaFa.Funcs
{
    public class AliFaFaPath
    {
        public static String accountName = "UserAccout.acc";
        static AliFaFaPath()
        {
            // BasePath is set once when the class is first used, but it stays settable. Every
            // other path is recomputed from it on each access, so changing it moves all of them.
            BasePath = AppDomain.CurrentDomain.BaseDirectory;
        }
        public static string messagesIdxPath
        {
            get
            {
                return Path.Combine(MessagesPath, "Notices.Idx");
            }
        }
        public static string MessagesPath
        {
            get
            {
                return Path.Combine(UserProfilePath, "Notifications");
            }
        }
        /// <summary>
        /// 当前用户配置信息文件名称
        /// </summary>
        public static string SettingsFileName
        {
            get
            {
                return "Settings.xml";
            }
        }
        /// <summary>
        /// 用户配置文件路径
        /// </summary>
        public static string SettingsPath
        {
            get
            {
                return Path.Combine(AliFaFaPath.UserProfilePath, SettingsFileName);
            }
        }

        public static string LogPath
        {
            get
            {
                return Path.Combine(BasePath, "Log");
            }
        }

        /// <summary>
        /// 当前用户数据文件路径
        /// </summary>
        public static string UserDataBaseFilePath
        {
            get
            {
                return Path.Combine(UserProfilePath, DataBaseFileName);
            }
        }

        public static string DataBaseFileName
        {
            get
            {
                return "UserData.MDB";
            }
        }
        /// <summary>
        /// 原始数据文件路径
        /// </summary>
        public static string OrgDataBaseFilePath
        {
            get
            {
                return Path.Combine(BasePath, AliFaFaPath.DataBaseFileName);
            }
        }
        /// <summary>
        /// 返回当前用户配置信息路径
        /// </summary>
        public static string UserProfilePath
        {
            get
            {
                // This throws ApplicationException before InitManager has set LoginedUser, or when
                // the name is empty. Every path built on this property therefore needs a logged-in
                // user: the database, settings and notifications paths.
                LoginUserInfo user = AliFaFaManager.Manager.LoginedUser;
                if (user == null || string.IsNullOrEmpty(user.AliName))
                {
                    throw new ApplicationException("当前登陆用户信息不存在");
                }
                return GetUserProfilePath(user.AliName);
            }
        }
        /// <summary>
        /// 基本路径
        /// </summary>
        public static string BasePath
        {
            get;
            set;
        }

        /// <summary>
        /// 当前应用程序的启动路径
        /// </summary>
        public static string AppPath
        {
            get
            {
                return Application.ExecutablePath;
            }
        }

        public static string DataPath
        {
            get
            {
                return Path.Combine(BasePath, "Datas");
            }
        }
        /// <summary>
        /// 返回指定帐号的数据库路径(未考虑工作人员)
        /// </summary>
        /// <param name="aliName"></param>
        /// <returns></returns>
        public static string GetUserDataBaseFilePath(string aliName)
        {
            return Path.Combine(GetUserProfilePath(aliName), DataBaseFileName);
        }
        /// <summary>
        /// 返回制定帐户的配置信息
        /// </summary>
        /// <param name="aliName"></param>
        /// <returns></returns>
        public static string GetUserSettingPath(string aliName)
        {
            return Path.Combine(GetUserProfilePath(aliName), SettingsFileName);
        }
        /// <summary>
        /// 返回指定数据库的连接字符串
        /// </summary>
        /// <param name="dbPath">数据库文件路径</param>
        /// <returns></returns>
        public static string GetConnectString(string dbPath)
        {
            // Builds a Jet OLEDB 4.0 provider string for the .MDB file. The path is inserted as it
            // is, without quoting.
            return string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", dbPath);
        }
        /// <summary>
        /// 返回当前用户的数据库连接字符串
        /// </summary>
        /// <returns></returns>
        public static string GetUserDataConnectString()
        {
            string path = AliFaFaPath.UserDataBaseFilePath;
            // Existence is checked first, so a missing database fails here with a clear
            // ApplicationException rather than later, when a connection is opened.
            if (!File.Exists(path))
            {
                throw new ApplicationException("商品信息数据库不存在");
            }
            return GetConnectString(path);
        }
        /// <summary>
        /// 返回指定名称的用户配置路径
        /// </summary>
        /// <param name="aliName"></param>
        /// <returns></returns>
        public static string GetUserProfilePath(string aliName)
        {
            // The account name is used as the folder name with its case unchanged, unlike
            // GetAloneName, which lower-cases it.
            return Path.Combine(DataPath, aliName);
        }
    }
}

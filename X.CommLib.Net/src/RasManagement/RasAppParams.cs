/*
 * Fills the inherited RAS connection settings from application settings. Both public loaders build
 * an AppConfigReader, either for the current process or for a given file. Both then pass it to
 * LoadFromAppReader, which assigns every property from an "AutoDial…" key and ends with
 * VerifyParams. The fallback values used when keys are absent differ from the constructor
 * defaults. For example, online time falls back to 5 hours rather than 1, and offline time to 30
 * seconds rather than 60.
 */
using System;

using X.CommLib.Miscellaneous;


namespace X.CommLib.Net.RasManagement
{
    /// <summary>
    /// 从AppSetting文件中加载RasAppParams的值
    /// </summary>
    public class RasAppParams : RasConnectionParams
    {
        /// <summary>
        /// 从当前进程加载AppSetting
        /// </summary>
        public void LoadFromAppSetting()
        {
            var appReader = new AppConfigReader();
            LoadFromAppReader(appReader);
        }

        /// <summary>
        /// 从指定AppSettings文件加载
        /// </summary>
        public void LoadFromAppSettingFile(string filePath)
        {
            var appReader = new AppConfigReader(filePath);
            LoadFromAppReader(appReader);
        }

        private void LoadFromAppReader(AppConfigReader reader)
        {
            Enable = reader.GetAppBool("AutoDialEnable", false);
            ConnName = reader.GetAppString("AutoDialEntryName", string.Empty);
            Account = reader.GetAppString("AutoDialAccount", string.Empty);
            Pass = reader.GetAppString("AutoDialPass", string.Empty);
            // An unrecognised phone-book value throws here. The properties assigned above have
            // then already been overwritten, and the later ones have not.
            BookType = ParseRasDialBookType(reader.GetAppString("AutoDialPhoneBookAddress", "auto"));
            AutoCreateEntry = reader.GetAppBool("AutoDialCreateEntry", false);
            // The online key is read as a number of hours, so a value of 0.5 gives 30 minutes. The
            // offline and error keys below are read directly as time spans.
            OnlineTimeSpan = TimeSpan.FromHours(reader.GetAppDouble("AutoDialOnlineKeepTime", 5));
            OfflineTimeSpan = reader.GetAppTimSpan("AutoDialOfflineKeepTime", TimeSpan.FromSeconds(30));
            ErrorTimeSpan = reader.GetAppTimSpan("AutoDialErrorSleepTime", TimeSpan.FromSeconds(30));
            // Runs only after all values are set, so it checks the loaded entry name. It throws
            // when auto-dial is enabled and no entry name was configured.
            VerifyParams();
        }

        /// <param name="bookType">4种可选的类型:Auto、All、AllUser、CurUser</param>
        private RasDialBookType ParseRasDialBookType(string bookType)
        {
            // Lower-casing and trimming make the match case- and space-insensitive, so " CurUser "
            // maps to CurrentUser.
            var type = bookType.ToLower().Trim();
            switch (type)
            {
                case "auto":
                    return RasDialBookType.Auto;
                case "all":
                    return RasDialBookType.All;
                case "alluser":
                    return RasDialBookType.AllUser;
                case "curuser":
                    return RasDialBookType.CurrentUser;
                default:
                    throw new System.NotSupportedException(string.Format("不支持的类型:{0}", bookType));
            }
        }
    }
}

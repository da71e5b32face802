/*
 * Holds application settings and persists them as XML through XmlSerializer, so the public
 * read/write properties, apart from XmlIgnore ones, are what get saved. LoadSettings and
 * LoadUserSettings read a file and fall back to default values when it is missing, fails to
 * deserialize or is not a SettingsManager. SaveSettings writes to the shared settings path through
 * a temporary file. Two static helpers read command-line switches independently of any saved
 * values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using X.AliFaFa.Funcs.UserOperSetting;
using log4net;

namespace X.AliFaFa.Funcs.Settings
{
    public class SettingsManager
    {
        private static ILog log = LogManager.GetLogger(typeof(SettingsManager));

        /// <summary>
        /// Defaults to 5 minutes. It is serialized only through XmlTimeToReporstTimeOut, because
        /// the TimeSpan property itself is ignored.
        /// </summary>
        private TimeSpan reporstTimeOut = new TimeSpan(0,5,0);

        [XmlIgnore()]
        public TimeSpan ReporstTimeOut
        {
            get { return this.reporstTimeOut; }
            // A negative value is stored as its absolute value, e.g. -30 s becomes 30 s.
            // TimeSpan.MinValue overflows Math.Abs and throws.
            set { this.reporstTimeOut = new TimeSpan(Math.Abs(value.Ticks)); }
        }

        /// <summary>
        /// Exposes the timeout as an xs:duration attribute, e.g. 5 minutes is written as PT5M. This
        /// is how the value survives a save and load.
        /// </summary>
        [XmlAttribute("ReporstTimeOut", DataType = "duration")]
        public string XmlTimeToReporstTimeOut
        {
            get { return XmlConvert.ToString(this.reporstTimeOut); }
            set { this.reporstTimeOut = XmlConvert.ToTimeSpan(value); }
        }


        protected DateTime resportBeginTime;

        protected DateTime resportEndTime;
        protected DateTime resportTimeSpan;
        public DateTime ResportTimeSpan
        {
            get
            {
                // An unset value is DateTime.MinValue, so adding 5 minutes gives 0001-01-01 00:05,
                // whose time of day is the default. The getter stores the result, so later reads
                // and saves see it.
                if(resportTimeSpan == DateTime.MinValue)
                {
                    resportTimeSpan += new TimeSpan(0,5,0);
                }
                return resportTimeSpan;
            }
            set { resportTimeSpan = value; }
        }
        /// <summary>
        /// 发布结束时间点
        /// </summary>
        public DateTime ResportEndTime
        {
            get
            {
                if (resportEndTime == DateTime.MinValue)
                {
                    // Same defaulting scheme: an unset end becomes 17:00 on the minimum date.
                    resportEndTime +=new TimeSpan(17,0,0);
                }
                return resportEndTime;
            }
            set { resportEndTime = value; }
        }

        /// <summary>
        /// 发布起始时间点
        /// </summary>
        public DateTime ResportBeginTime
        {
            get
            {
                if (resportBeginTime == DateTime.MinValue)
                {
                    // An unset begin becomes 09:00 on the minimum date.
                    resportBeginTime +=new TimeSpan(9,0,0);
                }
                return resportBeginTime;
            }
            set { resportBeginTime = value; }
        }

        public bool DisableAutoUpdatePlans { get; set; }

        public DateTime LastAutoUpdatePlansTime { get; set; }

        public bool AutoLogin { get; set; }

        public bool AutoStart { get; set; }

        /// <summary>
        /// Returns the text after the first argument that starts with -u:, e.g. -u:name gives name.
        /// Returns an empty string when no such argument is present.
        /// </summary>
        public static string SystemAutoLoginUser()
        {
            var comArgs = Environment.GetCommandLineArgs();
            foreach(var arg in comArgs)
            {
                if(arg.IndexOf("-u:") == 0)
                {
                    return arg.Substring("-u:".Length);
                }
            }
            return string.Empty;
        }

        public static bool SystemAutoStart()
        {
            var comArgs = Environment.GetCommandLineArgs();
            foreach (var arg in comArgs)
            {
                // The comparison is exact and case-sensitive, so -autostart does not match.
                if (string.Compare(arg, "-autoStart") == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasSetting
        {
            get
            {
                // Checks only the shared settings path, not a per-user file; an empty file counts
                // as having no settings.
                if (!File.Exists(AliFaFaPath.SettingsPath))
                    return false;
                var fileObj = new FileInfo(AliFaFaPath.SettingsPath);
                return !(fileObj.Length == 0);
            }
        }
         
        public static SettingsManager LoadUserSettings(string aliName)
        {
            var path = AliFaFaPath.GetUserSettingPath(aliName);
            return LoadSettings(path);
        }

        public static SettingsManager LoadSettings(string path)
        {
            // A missing file, a deserialization error, which is logged, or a result of another
            // type all give a fresh instance with defaults, so callers never get null.
            if (!File.Exists(path))
                return new SettingsManager();
            try
            {
                var serializer = new XmlSerializer(typeof(SettingsManager));
                using (var stream = File.OpenRead(path))
                {
                    Object settingObj = serializer.Deserialize(stream);
                    stream.Close();
                    return (settingObj as SettingsManager) ?? new SettingsManager();
                }
            }
            catch (Exception ex)
            {
                log.Error("载入配置时发生了错误," + ex.Message, ex);
                return new SettingsManager();
            }

        }

        public static SettingsManager LoadSettings()
        {
            log = LogManager.GetLogger(typeof(SettingsManager));
            var path = AliFaFaPath.SettingsPath;
            return LoadSettings(path);
        }

        public void SaveSettings()
        {
            String tempFile = null;
            try
            {
                var settingsFile = AliFaFaPath.SettingsPath;
                var directory = Path.GetDirectoryName(settingsFile);
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);
                // Serializing first to a randomly named file in the same directory means a failed
                // or empty write never replaces the existing settings file.
                tempFile = Path.Combine(directory, Path.GetRandomFileName());

                var serializer = new XmlSerializer(typeof(SettingsManager));

                using (var writer = new StreamWriter(tempFile))
                {
                    serializer.Serialize(writer, this);
                    writer.Close();
                }

                var fileInfo = new FileInfo(tempFile);
                // Only non-empty output is copied, overwriting the old file. The finally block
                // removes the temporary file whether or not the copy happened, and serialization
                // errors still propagate to the caller.
                if (fileInfo.Length > 0)
                {
                    fileInfo.CopyTo(settingsFile, true);
                }
            }
            finally
            {
                if (!string.IsNullOrEmpty(tempFile) && File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }

        }

    }
}

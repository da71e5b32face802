/*
 * Holds the values needed to dial a RAS connection: entry name, account, password and phone-book
 * type. RasConnectionParams adds scheduling settings to these: an enable flag, online, offline and
 * error time spans, and an auto-create flag. It also adds a multi-line description and a
 * VerifyParams check for subclasses to call after filling in values.
 */
using System;
using X.CommLib.Miscellaneous;

namespace X.CommLib.Net.RasManagement
{
    public class RasDialParams
    {
        public string Account
        {
            get;
            set;
        }

        public string Pass
        {
            get;
            set;
        }

        public string ConnName
        {
            get;
            set;
        }

        public RasDialBookType BookType
        {
            get;
            set;
        }

        /// <summary>
        /// Produces "name # account # pass". A null part appears as an empty string because
        /// string.Join treats null elements as empty.
        /// </summary>
        public override string ToString() { return string.Join(" # ", new string[] { this.ConnName, this.Account, this.Pass }); }
    }
    
    public class RasConnectionParams : RasDialParams
    {
        /// <summary>
        /// 初始化RasConnectionParams,默认启用,默认在线时间为1小时,默认的断线等待时间为60秒,默认的错误等待时间为5分钟
        /// </summary>
        /// <param name="connname">连接的名称</param>
        /// <param name="onlineTimeSpan">连接的在线时间</param>
        /// <param name="offlineTimeSpan">连接的掉线时间</param>
        public RasConnectionParams(string connname, TimeSpan onlineTimeSpan, TimeSpan offlineTimeSpan)
            : this(true)
        {
            // These assignments run after the chained constructor has set the defaults, so they
            // replace them. ErrorTimeSpan keeps 5 minutes, and Enable stays true.
            this.ConnName = connname;
            this.OnlineTimeSpan = onlineTimeSpan;
            this.OfflineTimeSpan = offlineTimeSpan;
        }

        /// <summary>
        /// Every other constructor routes through here. AutoCreateEntry is left false and the
        /// inherited strings are left null until a caller sets them.
        /// </summary>
        public RasConnectionParams(bool enable)
        {
            this.Enable = enable;
            this.OnlineTimeSpan = TimeSpan.FromHours(1);
            this.OfflineTimeSpan = TimeSpan.FromSeconds(60);
            this.ErrorTimeSpan = TimeSpan.FromMinutes(5);
        }

        /// <summary>
        /// Same as passing true: the connection is enabled, with the 1 hour, 60 second and 5 minute
        /// defaults.
        /// </summary>
        public RasConnectionParams():this(true)
        {
        }

        public bool Enable
        {
            get;
            set;
        }

        public TimeSpan OnlineTimeSpan
        {
            get;
            set;
        }

        public TimeSpan OfflineTimeSpan
        {
            get;
            set;
        }

        public TimeSpan ErrorTimeSpan
        {
            get;
            set;
        }

        public bool AutoCreateEntry
        {
            get;
            set;
        }

        public override string ToString() {
            var text = new System.Text.StringBuilder();
            text.AppendLine(string.Format("连接名:{0}", ConnName));
            text.AppendLine(string.Format("账号:{0}", Account));
            text.AppendLine(string.Format("密码:{0}", Pass));
            // The phone-book type is shown through ObjectDetailOutput's description rather than
            // the enum name.
            var bookTypeOutput = new ObjectDetailOutput(BookType);
            text.AppendLine(string.Format("地址本:{0}",bookTypeOutput.GetDescription()));
            text.AppendLine(string.Format("启用:{0}",Enable));
            text.AppendLine(string.Format("自动创建:{0}", AutoCreateEntry));
            // Time spans use the default TimeSpan format, so one hour prints as "01:00:00".
            text.AppendLine(string.Format("在线时长:{0}",OnlineTimeSpan));
            text.AppendLine(string.Format("断线时长:{0}",OfflineTimeSpan));
            text.AppendLine(string.Format("错误暂停:{0}", ErrorTimeSpan));
            return text.ToString();
        }




        /// <summary>
        /// Only the entry name is checked, and only when Enable is true. A disabled instance with
        /// an empty name passes, and the time spans are never checked.
        /// </summary>
        protected void VerifyParams()
        {
            if (Enable)
            {
                if (string.IsNullOrEmpty(ConnName))
                    throw new System.NotSupportedException("请定义拨号连接的名称");
            }
        }


    }
}

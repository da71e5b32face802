/*
 * Asks an SNTP time server for the current time and sets the Windows clock to it.
 * OnMaintenanceProcess reads the server from configuration, passes the time from GetNetworkTime to
 * SetSystemTime, and reports the outcome through OnSynchronizeTimeUpdated. GetNetworkTime combines
 * the server's receive and transmit timestamps with the local send and receive times to estimate
 * the clock offset. ReadTimestamp and WriteTimestamp convert between DateTime and 64-bit
 * fixed-point seconds counted from NtpEpoch.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using log4net;

namespace X.AliFaFa.Funcs.Miscellaneous
{
    /// <summary>
    /// 时间同步助手：以 SNTP 向时间服务器(配置 "time server"，格式 主机[:端口])查询时间，再设置本机时钟
    /// </summary>
    public class SynchronizeTimeHelper
    {
        const string DefaultTimeServer = "time.windows.com";
        const int SntpPort = 123;

        /// <summary>
        /// 1900-01-01 (NTP 时间起点)
        /// </summary>
        static readonly DateTime NtpEpoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly ILog log = LogManager.GetLogger(typeof(SynchronizeTimeHelper));

        /// <summary>
        /// SetLastError lets the failure path read the Win32 error code.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetLocalTime(ref SystemTime time);

        /// <summary>
        /// 同步时间完成事件
        /// </summary>
        public event SynchronizeTimeUpdatedHandle OnSynchronizeTimeUpdated;

        /// <summary>
        /// 时间服务器地址
        /// </summary>
        public static string TimeServer
        {
            get
            {
                string server = ConfigurationManager.AppSettings["time server"];
                // A missing or empty key falls back to DefaultTimeServer.
                return string.IsNullOrEmpty(server) ? DefaultTimeServer : server;
            }
        }

        /// <summary>
        /// 同步时间(线程池回调)：查询时间服务器并设置本机时钟，结果以事件报告
        /// </summary>
        public void OnMaintenanceProcess(object state)
        {
            bool success = false;
            try
            {
                DateTime now = GetNetworkTime(TimeServer);
                log.Info("时间服务器时间：" + now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                SetSystemTime(now);
                success = true;
            }
            catch (Exception ex)
            {
                log.Error("同步时间失败，" + ex.Message, ex);
            }
            // The event is raised on both outcomes, after logging, on whatever thread ran the
            // callback.
            if (OnSynchronizeTimeUpdated != null) OnSynchronizeTimeUpdated(this, success);
        }

        /// <summary>
        /// 设置本机时钟(Windows 的 SetLocalTime，需要相应权限)
        /// </summary>
        public static void SetSystemTime(DateTime localTime)
        {
            // Fields are copied from the local time as given; GetNetworkTime already returns local
            // time, which is what SetLocalTime expects.
            var time = new SystemTime
            {
                wYear = (ushort)localTime.Year, wMonth = (ushort)localTime.Month, wDayOfWeek = (ushort)localTime.DayOfWeek,
                wDay = (ushort)localTime.Day, wHour = (ushort)localTime.Hour, wMinute = (ushort)localTime.Minute,
                wSecond = (ushort)localTime.Second, wMiliseconds = (ushort)localTime.Millisecond
            };
            if (!SetLocalTime(ref time))
                throw new ApplicationException("设置系统时间失败，错误码" + Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// 以 SNTP(RFC 2030)查询时间服务器，返回按往返时延校正后的本地时间
        /// </summary>
        /// <param name="server">主机[:端口]</param>
        public static DateTime GetNetworkTime(string server)
        {
            string host = server;
            int port = SntpPort;
            int colon = server.LastIndexOf(':');
            // A colon at index 0 is not taken as a port separator. A non-numeric port makes
            // int.Parse throw, which OnMaintenanceProcess logs as a failed sync.
            if (colon > 0)
            {
                host = server.Substring(0, colon);
                port = int.Parse(server.Substring(colon + 1));
            }
            var request = new byte[48];
            // The first byte packs the leap indicator into the top two bits, version 3 into the
            // next three bits, and the mode into the low three bits. The mode is written as the
            // enum value plus one and read back below as the field minus one, so both steps must
            // change together.
            request[0] = (byte)((int)_LeapIndicator.NoWarning << 6 | 3 << 3 | ((int)_Mode.Client + 1));
            using (var client = new UdpClient())
            {
                client.Client.ReceiveTimeout = 5000;
                client.Connect(host, port);
                DateTime sent = DateTime.UtcNow;
                WriteTimestamp(request, 40, sent);
                client.Send(request, request.Length);
                IPEndPoint remote = null;
                byte[] reply = client.Receive(ref remote);
                DateTime received = DateTime.UtcNow;
                if (reply.Length < 48) throw new ApplicationException("无效的时间服务器应答");
                var leap = (_LeapIndicator)(reply[0] >> 6);
                var mode = (_Mode)((reply[0] & 7) - 1);
                // Stratum 0 and values of 16 or more are rejected below; 1 through 15 are
                // accepted.
                var stratum = reply[1] == 0 ? _Stratum.Unspecified : reply[1] == 1 ? _Stratum.PrimaryReference
                    : reply[1] < 16 ? _Stratum.SecondaryReference : _Stratum.Reserved;
                if (leap == _LeapIndicator.Alarm || mode != _Mode.Server && mode != _Mode.Broadcast
                    || stratum == _Stratum.Unspecified || stratum == _Stratum.Reserved)
                    throw new ApplicationException("时间服务器未同步或应答无效");
                DateTime serverReceive = ReadTimestamp(reply, 32);
                DateTime serverTransmit = ReadTimestamp(reply, 40);
                // The offset is the mean of (server receive − sent) and (server transmit −
                // received). For example, sent 10:00:00.000, server receive 10:00:02.050, server
                // transmit 10:00:02.060 and received 10:00:00.110 give (2.050 + 1.950) / 2 = 2.000
                // s, so the result is 10:00:02.110 UTC before conversion to local time.
                TimeSpan offset = new TimeSpan(((serverReceive - sent) + (serverTransmit - received)).Ticks / 2);
                return (received + offset).ToLocalTime();
            }
        }

        private static DateTime ReadTimestamp(byte[] data, int index)
        {
            // A timestamp is 32 bits of whole seconds, big-endian, followed by a 32-bit fraction
            // of a second.
            ulong seconds = (ulong)data[index] << 24 | (ulong)data[index + 1] << 16 | (ulong)data[index + 2] << 8 | data[index + 3];
            ulong fraction = (ulong)data[index + 4] << 24 | (ulong)data[index + 5] << 16 | (ulong)data[index + 6] << 8 | data[index + 7];
            // The fraction is scaled to ticks by multiplying by ten million and dropping 32 bits,
            // so 0x80000000 becomes 5,000,000 ticks, which is half a second.
            return NtpEpoch.AddTicks((long)seconds * TimeSpan.TicksPerSecond + (long)(fraction * TimeSpan.TicksPerSecond >> 32));
        }

        private static void WriteTimestamp(byte[] data, int index, DateTime utc)
        {
            long ticks = (utc - NtpEpoch).Ticks;
            ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
            // This is the inverse of ReadTimestamp: 5,000,000 ticks becomes 0x80000000. The loop
            // below stores the low 32 bits of each part, most significant byte first.
            ulong fraction = (ulong)(ticks % TimeSpan.TicksPerSecond) * 0x100000000UL / TimeSpan.TicksPerSecond;
            for (int i = 0; i < 4; i++)
            {
                data[index + i] = (byte)(seconds >> (24 - 8 * i));
                data[index + 4 + i] = (byte)(fraction >> (24 - 8 * i));
            }
        }
    }
}

/*
 * Parses a log4net text file into Log entries. The constructor reads all lines up front, detecting
 * the encoding when none is given. The class acts as its own enumerator: each MoveNext skips lines
 * until one matches the header pattern, builds a Log from it, and attaches the following
 * non-header lines as extra message text. Because GetEnumerator returns this, the parser has a
 * single cursor. A second foreach continues where the first stopped unless Reset is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using X.CommLib.Office;

namespace X.CommLib.Logs
{
    /// <summary>
    /// 记录解析器
    /// </summary>
    public class LogParser : IEnumerable<Log>, IEnumerator<Log>
    {
        private static void Test()
        {
            var path = @"C:\Users\devuser\Desktop\BradeNia Log Parse\winxp 日志.log";
            var logs = ReadAllLogs(path);

            foreach (var log in logs)
            {
            }
        }

        /// <summary>
        /// 同步读取日志文件中全部的数据
        /// </summary>
        public static Log[] ReadAllLogs(string logPath, Encoding encoding = null)
        {
            // The parser is consumed once in full and disposed, and the entries come back in file
            // order.
            var list = new List<Log>();
            using (var parser = new LogParser(logPath, encoding))
            {
                foreach (var log in parser)
                {
                    list.Add(log);
                }
            }
            return list.ToArray();
        }

        #region 初始化


        private readonly string[] _lines;

        private int _linePostion = -1;

        private static Encoding GetFileEncoding(string logPath, Encoding encoding)
        {
            if (encoding != null)
            {
                return encoding;
            }
            var detector = new FileCharsetDetector();
            // Used only when the caller passes no encoding.
            return detector.GetFileCharset(logPath);
        }

        /// <summary>
        /// 解析指定的文件
        /// </summary>
        /// <param name="logPath"></param>
        /// <param name="encoding">指定文件编码，不指定则自动检查编码</param>
        /// <returns></returns>
        public LogParser(string logPath, Encoding encoding = null)
        {
            // The whole file is read into memory and closed here, so enumeration does no further
            // I/O.
            _lines = File.ReadAllLines(logPath, GetFileEncoding(logPath, encoding));
            Reset();
        }

        #endregion

        #region 记录解析

        /// <summary>
        /// Matches a timestamp with comma-separated milliseconds, a numeric thread id in brackets,
        /// a single-word writer, a single-word level and the rest as message. A writer name
        /// containing dots or a non-numeric thread id does not match, so such a line counts as
        /// continuation text.
        /// </summary>
        private static readonly Regex LogRegexObj = new Regex(@"(?<time>\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2},\d{3}) \[(?<thread>\d+)\] (?<class>\w+) (?<type>\w+) (?<msg>.*)");

        private Log ReadNextLog()
        {
            string line;

            // Blank or non-matching lines before the next header are dropped.
            do//忽略空白记录
            {
                line = ReadLine();
                if (line == null)
                {
                    // The end of the file yields null, and MoveNext then returns false.
                    return null;
                }
            } while (!IsLogLine(line));

            var log = CreateLog(line);

            // Continuation lines are appended after a newline, so the message keeps the header's
            // text first.
            var logMsg = ReadMoreMessage();
            if (!string.IsNullOrEmpty(logMsg))
            {
                log.AttachMessage(logMsg);
            }

            return log;
        }

        private string ReadLine()
        {
            _linePostion++;
            // Past the end, the position stays advanced, and each further call keeps returning
            // null.
            if (_linePostion >= _lines.Length)
            {
                return null;
            }
            return _lines[_linePostion];
        }

        private static Log CreateLog(string line)
        {
            var m = LogRegexObj.Match(line);
            if (!m.Success)
            {
                // Callers check IsLogLine first, so this only fires if CreateLog is given an
                // unchecked line.
                throw new FormatException(string.Format("非日志内容：{0}", line));
            }
            var time = m.Groups["time"].Value;

            // The parse uses the invariant culture, so the header format does not depend on the
            // machine locale.
            var date = DateTime.ParseExact(time, "yyyy-MM-dd HH:mm:ss,fff", CultureInfo.InvariantCulture);
            var thread = int.Parse(m.Groups["thread"].Value);
            var writer = m.Groups["class"].Value;
            // The level is parsed case-insensitively. A level word outside Info, Error, Debug,
            // Warn and Fatal throws ArgumentException and stops enumeration.
            var type = Log.ParseLogType(m.Groups["type"].Value);
            var msg = m.Groups["msg"].Value;

            return new Log
            {
                Date = date,
                Thread = thread,
                Writer = writer,
                Type = type,
                Message = msg
            };
        }

        /// <summary>
        /// 读取多行日志信息
        /// </summary>
        /// <returns></returns>
        private string ReadMoreMessage()
        {
            var sb = new StringBuilder();
            while (true)
            {
                // The position is saved so that the next header, or the end, is given back and
                // reread by the next ReadNextLog. For lines [H1, a, b, H2], reading after H1
                // collects "a" and "b", hits H2 at index 3 and restores the position to 2.
                var positionBefore = _linePostion;
                var line = ReadLine();
                if (line == null || IsLogLine(line))
                {
                    _linePostion = positionBefore;
                    return sb.ToString();
                }
                // AppendLine gives each continuation line, blank ones included, a trailing
                // newline, so the attached text ends with a newline.
                sb.AppendLine(line);
            }
        }

        /// <summary>
        /// 是否是记录行:如果空白行，或匹配 Log4Net 输出
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private bool IsLogLine(string line)
        {
            // A blank line is not a header, so blank lines inside a multi-line message are kept as
            // continuation.
            if (string.IsNullOrEmpty(line)) //空白行
            {
                return false;
            }
            return LogRegexObj.IsMatch(line);
        }

        #endregion

        #region 实现 IEnumerable<Log> 接口

        public IEnumerator<Log> GetEnumerator()
        {
            // The parser itself is returned, not a fresh enumerator, so all iterations share
            // _linePostion and Current.
            return this;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region 实现 IEnumerator<Log> 接口

        public bool MoveNext()
        {
            // Current becomes null once the lines run out.
            Current = ReadNextLog();
            return Current != null;
        }

        public void Reset()
        {
            // Rewinds to the start. The constructor calls it, and callers must call it again to
            // enumerate a second time.
            _linePostion = -1;
        }

        public Log Current { get; private set; }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        #endregion

        #region 释放

        ~LogParser()
        {
            Dispose(false);
        }

        /// <summary>
        /// Same as Dispose.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// There is nothing to release, because the file was fully read and closed in the
        /// constructor.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}

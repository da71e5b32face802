/*
 * Checks that the logging helper writes a file to a chosen path and that the log parser turns such
 * files back into typed records, including text stored in a Chinese ANSI code page. A collection
 * orderer runs these tests ahead of every other test class in the assembly. Each test's Dispose
 * resets the log4net configuration before TempDir deletes the folder, so the log file is closed
 * before its folder goes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using log4net;
using X.CommLib.Logs;
using X.CommLib.Threader;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("CommLib.Tests.LogTestsFirst", "CommLib.Tests")]

namespace CommLib.Tests
{
    /// <summary>
    /// Mono, test AppDomain: after the first System.Web call (HttpUtility, e.g. in X.CommLib.AliBaBa)
    /// ConfigurationManager no longer finds this assembly's log4net section, so LogTests go first.
    /// </summary>
    public class LogTestsFirst : ITestCollectionOrderer
    {
        /// <summary>
        /// Sorts on a 0/1 key, so the collection whose display name ends in ".LogTests" comes
        /// first; OrderBy is stable, so all other collections keep the order they were given in.
        /// </summary>
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName.EndsWith("." + nameof(LogTests)) ? 0 : 1);
        }
    }

    public class LogTests : TempDir
    {
        public override void Dispose()
        {
            // This must run before base.Dispose, which deletes the folder that still holds the
            // open log file.
            LogManager.GetRepository().ResetConfiguration(); // closes the log file
            base.Dispose();
        }

        [Fact]
        public void WritesALogFileThatTheParserReadsBack()
        {
            var path = In("app.log");
            LogHelper.SetLogPath(path);
            // The appender reports back the exact path that was set, so the parser below reads the
            // file just written.
            Assert.Equal(path, LogHelper.GetRollingFileAppenderFilePath());

            // A fresh unnamed thread, so log4net writes its id as %thread.
            var writer = new Thread(() => LogHelper.WriteLog(LogManager.GetLogger("Worker"),
                new LoggingEventArgs("任务启动"),
                new LoggingEventArgs(LoggingType.Warn, "网络慢", null),
                new LoggingEventArgs("任务失败", new InvalidOperationException("连接被服务器断开"))));
            writer.Start();
            // Join makes sure all three entries are written before the file is parsed.
            writer.Join();

            var logs = LogParser.ReadAllLogs(path); // encoding found by FileCharsetDetector
            // The plain entry comes out as Info, the one with an explicit type as Warn, and the
            // one carrying an exception as Error, in the order they were written.
            Assert.Equal(new List<Log.LogType> { Log.LogType.Info, Log.LogType.Warn, Log.LogType.Error }, logs.Select(l => l.Type).ToList());
            Assert.All(logs, l => Assert.Equal(writer.ManagedThreadId, l.Thread));
            Assert.All(logs, l => Assert.Equal("Worker", l.Writer));
            Assert.Equal("任务启动", logs[0].Message);
            // The exception's lines follow the record line and become part of its message.
            Assert.StartsWith("任务失败" + Environment.NewLine, logs[2].Message);
            Assert.Contains("InvalidOperationException: 连接被服务器断开", logs[2].Message);
        }

        [Fact]
        public void ParserDetectsAChineseAnsiFileJoinsContinuationLinesAndRefusesUnknownLevels()
        {
            var path = In("gbk.log");
            // The first line has no record header and is dropped. The indented line and the blank
            // line after the ERROR record join its message, each preceded by Environment.NewLine.
            var text = "日志开头的说明文字，不是记录\r\n" +
                       "2024-01-02 03:04:05,006 [7] Main ERROR 上传产品信息失败，服务器没有回应\r\n" +
                       "  详细的错误信息在这一行\r\n" +
                       "\r\n" +
                       "2024-01-02 03:04:06,250 [12] Main debug 重新登录阿里巴巴网站成功\r\n";
            // The bytes are written as gb2312 with no byte-order mark, so ReadAllLogs, called
            // without an encoding, has to detect the code page itself.
            File.WriteAllBytes(path, Encoding.GetEncoding("gb2312").GetBytes(text));

            var logs = LogParser.ReadAllLogs(path);

            Assert.Equal(2, logs.Length);
            // The ",006" after the seconds is read as 6 milliseconds.
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5, 6), logs[0].Date);
            Assert.Equal(Log.LogType.Error, logs[0].Type);
            Assert.Equal("上传产品信息失败，服务器没有回应" + Environment.NewLine + "  详细的错误信息在这一行" +
                         Environment.NewLine + Environment.NewLine, logs[0].Message);
            Assert.Equal(12, logs[1].Thread);
            // The level name is matched without regard to case, since the lower-case "debug" still
            // gives Debug.
            Assert.Equal(Log.LogType.Debug, logs[1].Type);
            Assert.Equal("重新登录阿里巴巴网站成功", logs[1].Message);

            File.WriteAllText(path, "2024-01-02 03:04:05,006 [7] Main TRACE x\n"); // a level log4net has, Log.LogType not
            // Here the encoding is passed explicitly. A level name that Log.LogType lacks makes
            // the whole read throw ArgumentException instead of dropping that line.
            Assert.Throws<ArgumentException>(() => LogParser.ReadAllLogs(path, Encoding.UTF8));
        }
    }
}

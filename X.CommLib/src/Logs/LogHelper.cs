/*
 * Wraps log4net setup and output. SetLogPath sets a global context property and reloads XML
 * configuration. GetRollingFileAppenderFilePath finds the first rolling file target. WriteLog maps
 * Threader logging entries onto ILog levels. ProcessUnknowError hooks the WinForms UI-thread and
 * AppDomain unhandled-exception events, and each error becomes a text report passed to a handler,
 * which by default is RecodeUnknowError.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace X.CommLib.Logs
{
    /// <summary>
    /// 日志帮助类
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class LogHelper
    {
        /// <summary>
        /// 记录系统信息
        /// </summary>
        public static void RecodeSystemInfo(ILog log)
        {
            // This writes four Info lines: runtime version, OS version, base directory and current
            // directory.
            log.Info("平台版本：" + Environment.Version);
            log.Info("操作系统：" + Environment.OSVersion.VersionString);
            log.Info("程序基路径：" + AppDomain.CurrentDomain.BaseDirectory);
            log.Info("当前路径：" + Directory.GetCurrentDirectory());
        }

        /// <summary>
        /// 设置输入文件目录
        /// </summary>
        public static void SetLogPath(string logFilePart, string pathPropertiyName = "LogPath")
        {
            // The property must be set before Configure. A file pattern such as %property{LogPath}
            // in the log4net configuration then resolves when the appenders are built.
            log4net.GlobalContext.Properties[pathPropertiyName] = logFilePart;
            // The parameterless Configure reads the log4net section of the application's
            // configuration file.
            XmlConfigurator.Configure();
        }

        public static string GetRollingFileAppenderFilePath()
        {
            // This returns the first RollingFileAppender with a non-empty File, or null when none
            // is configured, for example before SetLogPath has run.
            var appenders = LogManager.GetRepository().GetAppenders();
            foreach (var appender in appenders)
            {
                var fileAppender = appender as RollingFileAppender;
                if (fileAppender != null && !string.IsNullOrEmpty(fileAppender.File))
                {
                    return fileAppender.File;
                }
            }

            return null;
        }

        /// <summary>
        /// 处理未捕获的异常
        /// </summary>
        /// <param name="log"></param>
        public static void ProcessUnknowError(ILog log = null)
        {
            // The log is captured in a closure. When it is null, RecodeUnknowError picks a logger
            // per sender.
            ProcessUnknowError(delegate(String title, Object sender, String msg, Exception error)
            {
                RecodeUnknowError(title, sender, msg, error, log);
            });
        }

        /// <summary>
        /// 线程内未经处理异常处理程序
        /// </summary>
        /// <param name="func"></param>
        public static void ProcessUnknowError(ProcessUnknowErrorFuncHandler func)
        {
            //捕获UI线程中未处理异常
            Application.ThreadException += delegate(Object sender, ThreadExceptionEventArgs e)
            {
                // The handlers are added on every call, so calling ProcessUnknowError twice
                // reports each error twice.
                ProcessUnknowError("线程中发生未处理的异常", sender, e.Exception, func);
            };

            //捕获控制台应用程序中的未处理异常
            AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e)
            {
                // ExceptionObject is typed as object and need not be an Exception, which is why
                // the shared formatter takes object.
                ProcessUnknowError("域中发生未处理的异常", sender, e.ExceptionObject, func);
            };
        }

        /// <summary>
        /// Builds a multi-line report of the sender, the sender type, the error type and the error
        /// text, then passes it to func along with the error cast to Exception.
        /// </summary>
        private static void ProcessUnknowError(string title, object sender, object error, ProcessUnknowErrorFuncHandler func)
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format("错误发送者：{0}", sender));
            sb.AppendLine(string.Format("错误发送者类型：{0}", sender == null ? null : sender.GetType()));
            sb.AppendLine(string.Format("错误类型：{0}", error == null ? null : error.GetType()));
            var err = error as Exception;
            // A non-Exception error object is rendered with string.Format; a null error becomes an
            // empty string.
            var info = err != null ? err.ToString() : string.Format("{0}", error);
            sb.AppendLine(string.Format("错误内容：{0}{1}", Environment.NewLine, info));

            // With a null func, the report is built and then discarded.
            if (func != null)
            {
                // err is null when the thrown object was not an Exception, and RecodeUnknowError
                // then logs the message alone.
                func(title, sender, sb.ToString(), err);
            }
        }

        /// <summary>
        /// 记录未经处理的异常
        /// </summary>
        public static void RecodeUnknowError(string title, object sender, string msg, Exception error, ILog log = null)
        {
            if (log == null)
            {
                // The logger is named after the sender's type, falling back to LogHelper when
                // there is no sender.
                log = LogManager.GetLogger(sender != null ? sender.GetType() : typeof(LogHelper));
            }

            if (error != null)
            {
                log.Error(msg, error);
            }
            else
            {
                log.Error(msg);
            }
        }

        /// <summary>
        /// 记录日志到文件
        /// </summary>
        /// <param name="logWriter"></param>
        /// <param name="logs"></param>
        public static void WriteLog(ILog logWriter, params Threader.LoggingEventArgs[] logs)
        {
            foreach (var log in logs)
            {
                LogWriteFunc outputFunc;
                // Debug, Error, Warn and Fatal map to the matching ILog method. Every other
                // LoggingType value, Info included, goes to Info.
                switch (log.Type)
                {
                    case Threader.LoggingType.Debug:
                        outputFunc = logWriter.Debug;
                        break;
                    case Threader.LoggingType.Error:
                        outputFunc = logWriter.Error;
                        break;
                    case Threader.LoggingType.Warn:
                        outputFunc = logWriter.Warn;
                        break;
                    case Threader.LoggingType.Fatal:
                        outputFunc = logWriter.Fatal;
                        break;
                    default:
                        outputFunc = logWriter.Info;
                        break;
                }

                // Both overloads accept a null exception, so entries without an error log only the
                // message.
                outputFunc(log.Message, log.Error);
            }
        }

        /// <summary>
        /// 记录日志操作
        /// </summary>
        private delegate void LogWriteFunc(object message, Exception error);

        /// <summary>
        /// 处理未经处理的异常
        /// </summary>
        /// <param name="title">问题描述</param>
        /// <param name="sender">发送者</param>
        /// <param name="msg">信息内容</param>
        /// <param name="error">内部异常</param>
        public delegate void ProcessUnknowErrorFuncHandler(string title, object sender, string msg, Exception error);
    }
}

/*
 * Carries one log entry for threader events, holding its kind, text, optional exception and
 * creation time, and renders them as multiline text. Every constructor chains into the
 * three-argument one.
 */
using System;

namespace X.CommLib.Threader
{
  /// <summary>
  /// LoggingEventArgs
  /// </summary>
  public class LoggingEventArgs : EventArgs
  {
    /// <summary>
    /// An empty message and no error, so the chained constructor makes it a Log entry.
    /// </summary>
    public LoggingEventArgs()
      : this(string.Empty, null) { }
    /// <summary>
    /// A given error makes the entry Error, otherwise Log.
    /// </summary>
    public LoggingEventArgs(string message, Exception error = null)
      : this((error == null ? LoggingType.Log : LoggingType.Error), message, error) { }

    public LoggingEventArgs(LoggingType loggingType, string message, Exception error)
    {
      Type = loggingType;
      Message = message;
      Error = error;
      // Local clock time, taken when the args are built.
      DateTime = DateTime.Now;
    }

    public DateTime DateTime { get; set; }

    public string Message { get; set; }

    public Exception Error { get; set; }

    public LoggingType Type { get; set; }

    public override string ToString()
    {
      Miscellaneous.ObjectDetailOutput desc = new Miscellaneous.ObjectDetailOutput(Type);
      string typeName = desc.GetDescription();
      string separator = Environment.NewLine;
      // Lines are time with milliseconds, type description, message, then exception text, or an
      // empty last line when Error is null.
      return string.Format("{1}{0}{2}{0}{3}{0}{4}", separator, this.DateTime.ToString("yyyy-MM-dd HH:mm:ss.fff"), typeName, this.Message, this.Error == null ? string.Empty : this.Error.ToString());
    }
  }
}

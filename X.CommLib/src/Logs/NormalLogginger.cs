/*
 * Raises logging messages as events: each instance overload builds a LoggingEventArgs and ends at
 * the one method that invokes OnLogginEvent, while the static overloads do the same for a handler
 * the caller passes in. Nothing is stored, so a message with no subscriber is dropped.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;
using X.CommLib.Threader;

namespace X.CommLib.Logs
{
    public abstract class NormalLogginger : IWorkLoggingInterface
    {
        public delegate void PostLoggingMessageFunc(object sender, LoggingEventArgs e);

        public event LoggingEventHandler OnLogginEvent;

        protected void PostLoggingMessage(object sender, LoggingEventArgs e)
        {
            // Copying the event to a local first means a handler unsubscribed on another thread
            // after the null check cannot make the call throw.
            var handler = OnLogginEvent;

            if (handler == null)
                return;
            handler(sender, e);
        }

        protected void PostLoggingMessage(LoggingEventArgs e)
        {
            // Messages posted through this overload always name this instance as sender.
            PostLoggingMessage(this, e);
        }

        protected void PostLoggingMessage(string message, Exception error = null)
        {
            // An exception alone decides the type: Error when one is given, Log otherwise.
            PostLoggingMessage((error == null ? LoggingType.Log : LoggingType.Error), message, error);
        }

        protected void PostLoggingMessage(LoggingType loggingType, string message, Exception error = null)
        {
            var e = new LoggingEventArgs(loggingType, message, error);
            PostLoggingMessage(e);
        }

        public static void PostLoggingMessage(LoggingEventHandler eventHandler, object sender, LoggingType loggingType, string msg, Exception error = null)
        {
            LoggingEventArgs e = new LoggingEventArgs(loggingType, msg, error);
            PostLoggingMessage(eventHandler, sender, e); 
        }

        public static void PostLoggingMessage(LoggingEventHandler eventHandler, object sender, string msg, Exception error = null)
        {
            // Chooses the type as the instance overloads do, so passing an exception always yields
            // Error.
            PostLoggingMessage(eventHandler, sender, (error == null ? LoggingType.Log : LoggingType.Error), msg, error);
        }

        public static void PostLoggingMessage(LoggingEventHandler eventHandler, object sender, LoggingEventArgs e)
        {
            // A null handler is not an error; the message is just discarded.
            if (eventHandler == null)
                return;

            eventHandler(sender, e);
        }
    }
}

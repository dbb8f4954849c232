using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.Logging
{
    public enum LogLevel
    {
        Warn,
        Error
    }

    public static class LogManager
    {
        /// <summary>
        /// A logger named after the class that calls this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Logger GetCurrentClassLogger()
        {
            return new Logger(new StackFrame(1).GetMethod().DeclaringType.FullName);
        }
    }

    /// <summary>
    /// Writes log entries through System.Diagnostics.Trace.
    /// </summary>
    public class Logger
    {
        private readonly string _name;

        public Logger(string name)
        {
            _name = name;
        }

        public void LogException(LogLevel level, string message, Exception exception)
        {
            Trace.WriteLine(string.Format("{0}: {1} {2}", level, message, exception), _name);
        }
    }
}

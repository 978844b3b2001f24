/*
 * The loggers of Jalvirio.Logging. NullLogger turns every ILogger overload into one text entry and
 * drops it; ConsoleLogger and FileLogger derive from it and write each entry through their
 * formatter. ConsoleLogger is declared first: Factory.GetInstance<ILogger>() (the logger of
 * DeviceBase and of the [Logging] aspect) takes the first implementation in type order, and creates
 * it with the defaults of its optional arguments.
 */
using System;
using System.IO;

namespace Jalvirio.Logging
{
    /// <summary>
    /// Writes each entry, as its formatter makes it (one line by default), to the console.
    /// </summary>
    public class ConsoleLogger : NullLogger
    {
        /// <summary>
        /// Set once by the constructor and never reassigned, so every entry of this logger goes
        /// through the same formatter.
        /// </summary>
        private readonly ILogFormatter formatter;

        /// <summary>
        /// A null formatter, which is also the default of the optional argument, falls back to a
        /// SingleLineFormatter. Each entry then comes out as one console line.
        /// </summary>
        public ConsoleLogger(ILogFormatter formatter = null)
        {
            this.formatter = formatter ?? new SingleLineFormatter();
        }

        /// <summary>
        /// Every public overload of NullLogger ends in this method. No level filtering happens
        /// here, so Trace entries reach the console as well as Fatal ones. The time stamp is taken
        /// when the entry is written, in local time.
        /// </summary>
        protected override void Write(LogLevel level, string message)
        {
            Console.WriteLine(formatter.Format(DateTime.Now, level, message));
        }
    }
    /// <summary>
    /// A logger that writes nowhere; the base of the loggers that write somewhere.
    /// </summary>
    public class NullLogger : ILogger
    {
        /// <summary>
        /// Writes one entry. NullLogger drops it.
        /// </summary>
        protected virtual void Write(LogLevel level, string message)
        {
        }

        private void Write(LogLevel level, Exception exception, string message)
        {
            // With no message, the entry is the exception's text alone, or null when the exception
            // is null too. Otherwise the message comes first and the exception's text follows on a
            // new line: "Read failed" plus an exception becomes "Read failed", a line break, then
            // the exception's ToString. A null exception leaves the message with a trailing line
            // break. SingleLineFormatter later folds that line break into a space.
            Write(level, message == null ? exception?.ToString() : message + Environment.NewLine + exception);
        }

        /// <summary>
        /// Trace has only this one overload; the other levels each have the same eight.
        /// </summary>
        public void Trace(string message) => Write(LogLevel.Trace, message);

        /// <summary>
        /// Convert.ToString gives an empty string for a null object, so a null argument still
        /// produces an entry.
        /// </summary>
        public void Debug(object obj) => Write(LogLevel.Debug, Convert.ToString(obj));
        public void Debug(string message) => Write(LogLevel.Debug, message);
        /// <summary>
        /// string.Format runs before Write is reached. A malformed format string therefore throws
        /// from the logging call itself, and no entry is written.
        /// </summary>
        public void Debug(string format, params object[] args) => Write(LogLevel.Debug, string.Format(format, args));
        public void Debug(IFormatProvider provider, string format, params object[] args) => Write(LogLevel.Debug, string.Format(provider, format, args));
        /// <summary>
        /// Passing a null message makes the entry the exception's text only.
        /// </summary>
        public void Debug(Exception exception) => Write(LogLevel.Debug, exception, null);
        public void Debug(Exception exception, string message) => Write(LogLevel.Debug, exception, message);
        public void Debug(Exception exception, string format, params object[] args) => Write(LogLevel.Debug, exception, string.Format(format, args));
        /// <summary>
        /// In this overload the format comes before the provider, which is the reverse of the order
        /// in the provider overload above.
        /// </summary>
        public void Debug(Exception exception, string format, IFormatProvider provider, params object[] args) => Write(LogLevel.Debug, exception, string.Format(provider, format, args));

        /// <summary>
        /// These are the same eight overloads as for Debug, routed at Info level.
        /// </summary>
        public void Info(object obj) => Write(LogLevel.Info, Convert.ToString(obj));
        public void Info(string message) => Write(LogLevel.Info, message);
        public void Info(string format, params object[] args) => Write(LogLevel.Info, string.Format(format, args));
        public void Info(IFormatProvider provider, string format, params object[] args) => Write(LogLevel.Info, string.Format(provider, format, args));
        public void Info(Exception exception) => Write(LogLevel.Info, exception, null);
        public void Info(Exception exception, string message) => Write(LogLevel.Info, exception, message);
        public void Info(Exception exception, string format, params object[] args) => Write(LogLevel.Info, exception, string.Format(format, args));
        public void Info(Exception exception, string format, IFormatProvider provider, params object[] args) => Write(LogLevel.Info, exception, string.Format(provider, format, args));

        /// <summary>
        /// These are the same eight overloads, at Warn level.
        /// </summary>
        public void Warn(object obj) => Write(LogLevel.Warn, Convert.ToString(obj));
        public void Warn(string message) => Write(LogLevel.Warn, message);
        public void Warn(string format, params object[] args) => Write(LogLevel.Warn, string.Format(format, args));
        public void Warn(IFormatProvider provider, string format, params object[] args) => Write(LogLevel.Warn, string.Format(provider, format, args));
        public void Warn(Exception exception) => Write(LogLevel.Warn, exception, null);
        public void Warn(Exception exception, string message) => Write(LogLevel.Warn, exception, message);
        public void Warn(Exception exception, string format, params object[] args) => Write(LogLevel.Warn, exception, string.Format(format, args));
        public void Warn(Exception exception, string format, IFormatProvider provider, params object[] args) => Write(LogLevel.Warn, exception, string.Format(provider, format, args));

        /// <summary>
        /// These are the same eight overloads, at Error level.
        /// </summary>
        public void Error(object obj) => Write(LogLevel.Error, Convert.ToString(obj));
        public void Error(string message) => Write(LogLevel.Error, message);
        public void Error(string format, params object[] args) => Write(LogLevel.Error, string.Format(format, args));
        public void Error(IFormatProvider provider, string format, params object[] args) => Write(LogLevel.Error, string.Format(provider, format, args));
        public void Error(Exception exception) => Write(LogLevel.Error, exception, null);
        public void Error(Exception exception, string message) => Write(LogLevel.Error, exception, message);
        public void Error(Exception exception, string format, params object[] args) => Write(LogLevel.Error, exception, string.Format(format, args));
        public void Error(Exception exception, string format, IFormatProvider provider, params object[] args) => Write(LogLevel.Error, exception, string.Format(provider, format, args));

        /// <summary>
        /// These are the same eight overloads, at Fatal level, the last of the LogLevel values used
        /// here.
        /// </summary>
        public void Fatal(object obj) => Write(LogLevel.Fatal, Convert.ToString(obj));
        public void Fatal(string message) => Write(LogLevel.Fatal, message);
        public void Fatal(string format, params object[] args) => Write(LogLevel.Fatal, string.Format(format, args));
        public void Fatal(IFormatProvider provider, string format, params object[] args) => Write(LogLevel.Fatal, string.Format(provider, format, args));
        public void Fatal(Exception exception) => Write(LogLevel.Fatal, exception, null);
        public void Fatal(Exception exception, string message) => Write(LogLevel.Fatal, exception, message);
        public void Fatal(Exception exception, string format, params object[] args) => Write(LogLevel.Fatal, exception, string.Format(format, args));
        public void Fatal(Exception exception, string format, IFormatProvider provider, params object[] args) => Write(LogLevel.Fatal, exception, string.Format(provider, format, args));
    }

    /// <summary>
    /// Appends each entry, as its formatter makes it, to a file; the file is opened and closed per entry.
    /// </summary>
    public class FileLogger : NullLogger
    {
        /// <summary>
        /// Stored as given: unlike ConsoleLogger, there is no default formatter to fall back on.
        /// </summary>
        private readonly ILogFormatter formatter;
        /// <summary>
        /// Each instance has its own lock, so it orders the writes of one FileLogger only. Two
        /// instances appending to the same path are not coordinated by it.
        /// </summary>
        private readonly object fileLock = new object();

        public FileLogger(ILogFormatter formatter, string path)
        {
            this.formatter = formatter;
            // The path is stored as given and resolved on every write, so a relative path follows
            // the process's current directory at that moment.
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// File.AppendAllText adds no line break of its own, hence the explicit
        /// Environment.NewLine. It creates the file when missing and opens and closes it on every
        /// entry.
        /// </summary>
        protected override void Write(LogLevel level, string message)
        {
            // The lock keeps entries from concurrent threads from interleaving or colliding on the
            // file. Nothing catches an IO failure, so it propagates out of the Debug, Info or
            // other call that logged.
            lock (fileLock)
                File.AppendAllText(Path, formatter.Format(DateTime.Now, level, message) + Environment.NewLine);
        }
    }

}

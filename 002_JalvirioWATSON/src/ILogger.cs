/*
 * Declares the logging calls used across the program; each level accepts a plain object, a
 * message, a composite format with arguments, a format provider, or an exception alone, with a
 * message, or with a format.
 */
using System;

namespace Jalvirio.Logging
{
    /// <summary>
    /// Logging contract with five levels: Debug, Info, Warn, Error and Fatal. Each level has the
    /// same eight overload shapes, so a change to one level should be repeated on the other four.
    /// Trace takes a plain message only.
    /// </summary>
    public interface ILogger
    {
        void Trace(string message);

        /// <summary>
        /// C# overload resolution sends a string argument to Debug(string) and an Exception to
        /// Debug(Exception), so this object form receives other static types.
        /// </summary>
        void Debug(object obj);

        void Debug(string message);

        /// <summary>
        /// A lone string binds to Debug(string), not here; Debug("read {0}", 5) binds here with
        /// args holding the single value 5.
        /// </summary>
        void Debug(string format, params object[] args);

        void Debug(IFormatProvider provider, string format, params object[] args);

        void Debug(Exception exception);

        void Debug(Exception exception, string message);

        void Debug(Exception exception, string format, params object[] args);

        /// <summary>
        /// Here the provider follows the format, the reverse of Debug(IFormatProvider, string,
        /// params object[]), so calls moved between the two shapes must reorder their arguments.
        /// </summary>
        void Debug(Exception exception, string format, IFormatProvider provider, params object[] args);

        void Info(object obj);

        void Info(string message);

        void Info(string format, params object[] args);

        void Info(IFormatProvider provider, string format, params object[] args);

        void Info(Exception exception);

        void Info(Exception exception, string message);

        void Info(Exception exception, string format, params object[] args);

        void Info(Exception exception, string format, IFormatProvider provider, params object[] args);

        void Warn(object obj);

        void Warn(string message);

        void Warn(string format, params object[] args);

        void Warn(IFormatProvider provider, string format, params object[] args);

        void Warn(Exception exception);

        void Warn(Exception exception, string message);

        void Warn(Exception exception, string format, params object[] args);

        void Warn(Exception exception, string format, IFormatProvider provider, params object[] args);

        void Error(object obj);

        void Error(string message);

        void Error(string format, params object[] args);

        void Error(IFormatProvider provider, string format, params object[] args);

        void Error(Exception exception);

        void Error(Exception exception, string message);

        void Error(Exception exception, string format, params object[] args);

        void Error(Exception exception, string format, IFormatProvider provider, params object[] args);

        void Fatal(object obj);

        void Fatal(string message);

        void Fatal(string format, params object[] args);

        void Fatal(IFormatProvider provider, string format, params object[] args);

        void Fatal(Exception exception);

        void Fatal(Exception exception, string message);

        void Fatal(Exception exception, string format, params object[] args);

        /// <summary>
        /// Fatal(ex, "x {0}", provider) picks this overload, because an IFormatProvider third
        /// argument converts better here than as a params element of the plain format overload.
        /// </summary>
        void Fatal(Exception exception, string format, IFormatProvider provider, params object[] args);
    }
}

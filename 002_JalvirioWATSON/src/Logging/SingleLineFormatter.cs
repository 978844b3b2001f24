using System;
using System.Globalization;

namespace Jalvirio.Logging
{
    /// <summary>
    /// Turns one log entry into the text a logger writes.
    /// </summary>
    public interface ILogFormatter
    {
        string Format(DateTime time, LogLevel level, string message);
    }

    /// <summary>
    /// One line per entry: time, level and the message with its line breaks folded into spaces.
    /// </summary>
    public class SingleLineFormatter : ILogFormatter
    {
        public string Format(DateTime time, LogLevel level, string message)
        {
            var text = (message ?? string.Empty).Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1,-5} {2}", time, level.ToString().ToUpperInvariant(), text);
        }
    }
}

using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Jalvirio.Logging
{
    /// <summary>
    /// Entry and exit logging of the calling method, in the form LoggingAspect writes:
    /// "Call: Type.Method(arguments)" and "Return: Type.Method(returned [values])".
    /// </summary>
    public static class LoggerExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugCall(this ILogger logger, params object[] args) => logger.Debug(Text("Call: ", args));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugReturn(this ILogger logger, params object[] values) => logger.Debug(Text("Return: ", values, true));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InfoCall(this ILogger logger, params object[] args) => logger.Info(Text("Call: ", args));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InfoReturn(this ILogger logger, params object[] values) => logger.Info(Text("Return: ", values, true));

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Text(string prefix, object[] values, bool returned = false)
        {
            // Frame 0 is this method, frame 1 the extension method, frame 2 its caller.
            var method = new StackFrame(2).GetMethod();
            var list = string.Join(", ", values.Select(value => value is byte[] bytes ? System.BitConverter.ToString(bytes) : value));
            if (returned && values.Length > 0)
                list = "returned [" + list + "]";
            return prefix + method?.DeclaringType?.Name + "." + method?.Name + "(" + list + ")";
        }
    }
}

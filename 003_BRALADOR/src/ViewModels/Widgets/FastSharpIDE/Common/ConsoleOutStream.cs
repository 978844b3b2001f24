/*
 * Collects everything written to it in the Output StringBuilder instead of sending it to a device
 * or console, so a caller can read the captured text afterwards.
 */
using System.Text;

namespace BRALADOR.ViewModels.Widgets.FastSharpIDE.Common
{
    public class ConsoleOutStream : System.IO.TextWriter
    {
        public StringBuilder Output { get; set; }

        public ConsoleOutStream()
            : base()
        {
            Output = new StringBuilder();
        }

        /// <summary>
        /// TextWriter's other Write and WriteLine overloads reduce to Write(char) by default, so
        /// every kind of write ends up appended to Output.
        /// </summary>
        public override void Write(char value)
        {
            Output.Append(value);
        }

        public override void Write(string value)
        {
            Output.Append(value);
        }

        /// <summary>
        /// Encoding only reports a value here; the text stays as .NET strings in Output and is
        /// never encoded.
        /// </summary>
        public override Encoding Encoding
        {
            get { return Encoding.Default; }
        }
    }
}

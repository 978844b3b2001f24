/*
 * Evaluates C# boolean expressions at runtime and loads XML files with error reporting.
 * ConditionHandler places the expression inside a generated class, compiles it in memory against
 * System.dll, then finds and calls the generated method through reflection. A compile failure
 * throws instead of returning false. FileHelper loads a file into an XmlDocument the caller
 * supplies. Each load failure is sent as an error LoggingMessage through the messenger and turns
 * into a false return, so LoadXmlDocument itself never throws from Load.
 */
using System.Reflection;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using BRALADOR.Common.Messaging;
using System;
using System.Text;
using Jalvirio.Logging;
using System.Xml;

namespace BRALADOR.ViewModels.Helpers
{
    public static class ConditionHandler
    {
        public static bool VerifyConditions(string codeSnippet)
        {
            CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp");
            CompilerParameters compilerParams = new CompilerParameters { GenerateInMemory = true };
            compilerParams.ReferencedAssemblies.Add("System.dll");
            StringBuilder fileContent = new StringBuilder();
            fileContent.AppendLine("using System;");
            fileContent.AppendLine("namespace Support {");
            // The snippet is pasted verbatim as the return expression, so it must be one
            // bool-typed C# expression that needs only System. For example, "3 > 2" becomes
            // "return 3 > 2;" and the call returns true.
            fileContent.AppendLine("   public class ConditionChecker { public bool Execute() { return " + codeSnippet + "; }}}");
            CompilerResults result = provider.CompileAssemblyFromSource(compilerParams, fileContent.ToString());

            // Only errors stop execution; compiler warnings still let the generated code run.
            if (!result.Errors.HasErrors)
            {
                //Get the type
                object instanceOfMyType = result.CompiledAssembly.CreateInstance("Support.ConditionChecker");
                //Get the method info
                MethodInfo execute = instanceOfMyType.GetType().GetMethod("Execute");
                // Invoke returns object, and the unboxing cast relies on Execute being generated
                // with a bool return type.
                return (bool)execute.Invoke(instanceOfMyType, null);
            } else
            {
                // Any compile error ends here, including a non-bool expression; the compiler's own
                // messages are not added to the exception text.
                throw new Exception("DynamicResourceHelper.VerifyConditions, could not parse: " + codeSnippet);
            }

        }
    }

    /// <summary>
    /// Provides methods to handle FileStreams etc.
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Loads an XML data document
        /// </summary>
        /// <param name="path">Path to XML file</param>
        /// <param name="document">document which should be loaded</param>
        /// <returns>true if document was successfully load</returns>
        public bool LoadXmlDocument(string path, ref XmlDocument document)
        {
            // Starts as true so that a Load which throws nothing reports success; every catch sets
            // it to false.
            bool retVal = true;
            try
            {
                document.Load(path);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                Messenger.Default.Send<LoggingMessage>(new LoggingMessage(LogLevel.Error, "FileHelper.LoadXmlDocument: File " + path + " not found.\n" + ex.StackTrace));
                retVal = false;
            }
            catch (System.IO.DirectoryNotFoundException ex)
            {
                // A missing directory is logged with the same "not found" wording as a missing
                // file.
                Messenger.Default.Send<LoggingMessage>(new LoggingMessage(LogLevel.Error, "FileHelper.LoadXmlDocument: File " + path + " not found.\n" + ex.StackTrace));
                retVal = false;
            }
            catch (XmlException ex)
            {
                Messenger.Default.Send<LoggingMessage>(new LoggingMessage(LogLevel.Error, "FileHelper.LoadXmlDocument: File " + path + " is not a valid Xml file.\n" + ex.StackTrace));
                retVal = false;
            }
            catch (UnauthorizedAccessException ex)
            {
                Messenger.Default.Send<LoggingMessage>(new LoggingMessage(LogLevel.Error, "FileHelper.LoadXmlDocument: Access forbidden for reading file " + path + ".\n" + ex.StackTrace));
                retVal = false;
            } 
            catch (Exception ex)
            {
                // Any other exception is logged with only its message, without the path or stack
                // trace, and still yields false.
                Messenger.Default.Send<LoggingMessage>(new LoggingMessage(LogLevel.Error, ex.Message));
                retVal = false;
            }
            return retVal;
        }
    }

}

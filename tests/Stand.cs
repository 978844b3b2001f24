/*
 * Finds the build and checkout folders, makes unique temporary folders and runs external programs
 * with their output captured. Run is the single process launcher. It adds the given environment
 * variables, closes standard input, and returns the exit code with standard output followed by
 * standard error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>Paths of the checkout and a runner for the programs under test.</summary>
    internal static class Stand
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        public static string Root
        {
            get
            {
                var dir = new DirectoryInfo(Bin);
                // Walks up from the build folder until it reaches the folder that holds
                // BRALADOR.sln.
                while (!File.Exists(Path.Combine(dir.FullName, "BRALADOR.sln")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        public static string NewFolder(string name = "work")
        {
            // A new GUID for each call makes every folder unique, so tests never share files. The
            // name only sets the last path part.
            var path = Path.Combine(Path.GetTempPath(), "bralador-tests", Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Lays the Windows tool stand-ins out in a new folder and returns it.</summary>
        public static string WindowsTools()
        {
            var tools = NewFolder("tools");
            // The script gets the new folder as its argument and runs inside it.
            Run("sh", $"\"{Path.Combine(Root, "stubs", "windows-tools", "layout.sh")}\" \"{tools}\"", tools, null);
            return tools;
        }

        public static (int ExitCode, string Output) Run(string file, string arguments, string workingDirectory,
            IDictionary<string, string> environment)
        {
            var start = new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = workingDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            if (environment != null)
                foreach (var pair in environment)
                    start.EnvironmentVariables[pair.Key] = pair.Value;
            using (var process = Process.Start(start))
            {
                process.StandardInput.Close();
                // Standard error is read in the background while standard output is read here, so
                // a full pipe cannot stall the child.
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // The result is all of standard output followed by all of standard error, not the
                // two interleaved.
                return (process.ExitCode, output + error.Result);
            }
        }
    }
}

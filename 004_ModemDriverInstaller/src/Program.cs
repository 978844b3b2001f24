using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace ModemDriverInstaller
{

    class Program
    {
        private static Dictionary<string, string[]> ModemDriverMappingNew = new()
        {
            { @"TXU10Treiberzertifiziert\TXU10_Device.inf", new string[] { "PID_0205", "TXU10", "TXU10", "07/05/2021 2.12.36.4" } },
            { @"TXU10Treiberzertifiziert\TXU10_Port.inf", new string[] { "PID_0205", "TXU10", "TXU10", "05/05/2021 2.12.36.4" } },
            { @"TXU10\ftdibus.inf", new string[] { "PID_6001", "TXU10", "TXU10", "07/05/2021 2.12.36.4" } },
            { @"TXU10\ftdiport.inf", new string[] { "PID_6001", "TXU10", "TXU10", "07/05/2021 2.12.36.4" } },
            { @"FXA291\x64\cdiport.inf", new string[] { "PID_E510", "FXA 291", "FXA291", "11/09/2021 2.12.36.4" } },
            { @"FXA291\x64\cdibus.inf", new string[] { "PID_E510", "FXA 291", "FXA291", "11/09/2021 2.12.36.4" } },
            { @"SFP20\USB_IOLINK_2_DRIVER.inf", new string[] { "", "SFP20", "SFP20", "02/14/2020 1.80.40.0" } },
        };

        private static FileLogger logger = null;

        private static void InitLogger()
        {
            try
            {
                // Windows forms console doesn't know how to set the default encoding. Very few chars to be displayed .. use UTF-8
                Console.OutputEncoding = System.Text.Encoding.UTF8;

                // Create FileLogger, make sure the directory does exist first
                //   <local application data dir>\FieldDeviceConfigurator
                //   modem_driver_install_log.txt
                var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FieldDeviceConfigurator", "modem_driver_install_log.txt");

                // Make sure the directory exists, and if not: create it
                var directoryPath = Path.GetDirectoryName(filePath);

                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                // Delete file if exist..we want a new file on each call
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                // Create the file
                using (var stream = File.Create(filePath))
                { 

                }

                // Occure an error creating the Log file? doesn't matter as we log into it and write to console - no prob.
                logger = new FileLogger(filePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error creating install log file: " + ex.Message);
            }
        }

        static void Main(string[] args)
        {
            try
            {
                // Define a FileLogger for our install steps
                InitLogger();

                // The drivers are located in the App-Dir
                var workingDirectory = Directory.GetParent(Assembly.GetExecutingAssembly().Location);

                // Modem Drivers directory
                var directoryPath = Path.Combine(workingDirectory.FullName, "ModemDrivers");

                // Ok, let's search
                if (!Directory.Exists(directoryPath))
                {
                    Console.WriteLine("Directory " + directoryPath + " does not exist! Please check path");
                    logger.Log("Directory " + directoryPath + " does not exist! Please check path");
                }
                else
                {

                    // Install every known driver
                    foreach (KeyValuePair<string, string[]> entry in ModemDriverMappingNew)
                    {
                        // Install driver
                        InstallDriverLocal(entry.Key, directoryPath);
                    }
                }

                Console.WriteLine("\nPress any key to exit the installer...");
                logger.Log("\nPress any key to exit the installer...");

                Console.ReadKey();
            }
            catch
            {
                // Rest doesn't matter anymore, driver install programs will do a good job!
            }
        }

        private static bool InstallDriverLocal(string fileNameInf, string directoryPath)
        {
            Process winProcess = null;

            try
            {
                // check if driver file exist
                var driverFilePath = Path.Combine(directoryPath, fileNameInf);

                // exists inf file do not exist
                if (!File.Exists(driverFilePath))
                {
                    Console.WriteLine("Driver file " + driverFilePath + " does not exist! Please check file path");
                    logger.Log("Driver file " + driverFilePath + " does not exist! Please check file path");

                    return false;
                }

                // Install modem driver
                winProcess = new Process();
                winProcess.StartInfo.UseShellExecute = false;
                winProcess.StartInfo.CreateNoWindow = false;
                winProcess.StartInfo.RedirectStandardOutput = true;
                winProcess.StartInfo.RedirectStandardError = true;

                // Add the driver to windows DriverStore and install it
                winProcess.StartInfo.FileName = @"C:\Windows\System32\PnPutil.exe";
                winProcess.StartInfo.Arguments = "/add-driver \"" + driverFilePath + "\" /subdirs /install";
                winProcess.Start();

                string stdOut = winProcess.StandardOutput.ReadToEnd();
                string errOut = winProcess.StandardError.ReadToEnd();
                winProcess.WaitForExit();
                var exitCode = winProcess.ExitCode;

                Console.WriteLine("Output: " + stdOut);
                logger.Log("Output: " + stdOut);

                Console.WriteLine("Error: " + errOut);
                logger.Log("Error: " + errOut);

                Console.WriteLine("Exitcode: " + exitCode.ToString());
                logger.Log("Exitcode: " + exitCode.ToString());
                
                winProcess.Close();

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                logger.Log(ex.Message);

                winProcess?.Close();
                return false;
            }
        }
    }

    /// <summary>
    /// Log all actions in an Installer log file that is collected on Support
    /// </summary>
    public class FileLogger
    {
        private string filePath;

        public FileLogger(string filePath)
        {
            this.filePath = filePath;
        }

        public void Log(string message)
        {
            using (StreamWriter sw = File.AppendText(filePath))
            {
                sw.WriteLine("{0} {1}: {2} ", DateTime.Now.ToLongTimeString(), DateTime.Now.ToShortDateString(), message);
                sw.Close();
            }
        }
    }
}

/// <summary>
/// Installer
/// </summary>
using System.ComponentModel;
using System.Configuration.Install;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;


 namespace DriverInstaller
{
 
    [RunInstaller(true)]
    public partial class Installer : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Static so the static helpers below can log. Only the instance constructor assigns it, so
        /// an Installer must be constructed before those helpers run.
        /// </summary>
        private static FileLogger logger;
        /// <summary>
        /// Puts install_log.txt beside the executing assembly and deletes any existing copy, so
        /// each run starts a fresh log. A failure is shown in a message box instead of being
        /// thrown, so construction of the installer still completes.
        /// </summary>
        private void InitLogger()
        {
            try
            {
                var currentDirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var logFilePath = Path.Combine(currentDirPath, "install_log.txt");
                if (File.Exists(logFilePath))
                    File.Delete(logFilePath);

                logger = new FileLogger(logFilePath);
            }
            catch (Exception e)
            {
                MessageBox.Show("Error creating install log file: " + e.Message);
            }
        }

        public Installer()
        {
            InitializeComponent();
            // Runs after the designer setup so the logger exists before Install is called.
            InitLogger();
        }

        public override void Install(System.Collections.IDictionary savedState)
        {
            // The base installer steps run first, then the driver installation.
            base.Install(savedState);

            try
            {
                // Driver packages are expected in a ModemDrivers folder next to the installer
                // assembly.
                DirectoryInfo parentDir = Directory.GetParent(Assembly.GetExecutingAssembly().Location);
                String fullPath = Path.Combine(parentDir.FullName, "ModemDrivers");

                if(!Directory.Exists(fullPath))
                {
                    // A missing folder is only logged and Install returns normally, so the setup
                    // is not failed by it.
                    logger.Log("Directory " + fullPath + " does not exist! Please check path");
                }
                else
                {
                    // Only the keys are used: each is an inf path relative to fullPath. The bool
                    // from InstallDriver is ignored, so one failed driver does not stop the
                    // remaining ones.
                    foreach (var entry in ModemDriverMappingNew)
                    {
                        InstallDriver(entry.Key, fullPath);
                    }
                }
            }
            catch
            {
                // Any exception is logged and swallowed, so driver problems never abort or roll
                // back the installation.
                logger.Log("Error while installing modem drivers");
            }
        }


        public override void Rollback(System.Collections.IDictionary savedState)
        {
            // Only defers to the base installer; no driver-specific work is done here.
            base.Rollback(savedState);
        }


        public override void Commit(System.Collections.IDictionary savedState)
        {
            base.Commit(savedState);
        }


        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);
        }

        /// <summary>
        /// Returns false when the inf file is missing or an exception occurs. Otherwise it returns
        /// true once PnPUtil has run, whatever its exit code.
        /// </summary>
        private static bool InstallDriver(string fileNameInf, string directoryPath)
        {
            Process proc = null;
            try
            {
                var driverFilePath = Path.Combine(directoryPath, fileNameInf);

                if (!File.Exists(driverFilePath))
                {
                    logger.Log("Driver file " + driverFilePath + " does not exist! Please check file path");
                    return false;
                }

                proc = new Process();
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.FileName = @"C:\Windows\System32\cmd.exe";
                // The Sysnative path lets a 32-bit process reach the 64-bit System32 under WOW64.
                // The PnPUtil switches add the driver package, search subdirectories and install
                // it on matching devices.
                proc.StartInfo.Arguments = "/c C:\\Windows\\Sysnative\\PnPutil.exe /add-driver \"" + driverFilePath + "\" /subdirs /install";
                logger.Log("###### Install driver file: " + driverFilePath);
                proc.Start();
                // Both streams are read to the end before WaitForExit, so the child is not left
                // blocked on a full output pipe while this process waits.
                string output = proc.StandardOutput.ReadToEnd();
                logger.Log("Output: " + output);
                string error = proc.StandardError.ReadToEnd();
                logger.Log("Error: " + error);
                proc.WaitForExit();
                var returnCode = proc.ExitCode;
                // The exit code is only logged; a nonzero code still leads to returning true.
                logger.Log("ExitCode: " + returnCode.ToString());
                proc.Close();
                return true;
            }
            catch (Exception exception)
            {
                logger.Log("EXCEPTION: " + exception.Message);
                // proc is still null if the exception came before the Process was created.
                if (proc != null)
                    proc.Close();
                
                return false;
            }
        }

        /// <summary>
        /// Copies FDC.exe.config from currentDir into targetDir and overwrites any existing copy. A
        /// missing target directory is logged but still returns true; false comes only from an
        /// exception, for example when the source file is absent.
        /// </summary>
        static private bool UpdateConfig(string currentDir, string targetDir)
        {
            try
            {
                logger.Log("----------------------------------");
                logger.Log("Update FDC.exe.config ...");
                var fileName = "FDC.exe.config";
                var filePath = Path.Combine(currentDir, fileName);
                var destinationFilePath = Path.Combine(targetDir, fileName);
                logger.Log("CurrentDir: " + currentDir);
                logger.Log("TargetDir: " + targetDir);
                logger.Log("ConfigFilePath: " + filePath);
                logger.Log("DestinationFilePath: " + destinationFilePath);

                if (Directory.Exists(targetDir))
                {
                    File.Copy(filePath, destinationFilePath, true);
                    logger.Log("FDC.exe.config copied to " + destinationFilePath);
                    return true;
                }

                logger.Log("FDC.exe install path:" + destinationFilePath + " not existing");
                return true;
            }
            catch (Exception e)
            {
                logger.Log("Error copying config file to program folder");
                logger.Log(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern as UpdateConfig for FDC_Logo.png: overwrite when targetDir
        /// exists, true when it does not, and false only on an exception.
        /// </summary>
        static private bool UpdateLogo(string currentDir, string targetDir)
        {
            try
            {
                logger.Log("----------------------------------");
                logger.Log("Update Logo ...");
                var fileName = "FDC_Logo.png";
                var filePath = Path.Combine(currentDir, fileName);
                var destinationFilePath = Path.Combine(targetDir, fileName);
                logger.Log("CurrentDir: " + currentDir);
                logger.Log("TargetDir: " + targetDir);
                logger.Log("IconFilePath: " + filePath);
                logger.Log("DestinationFilePath: " + destinationFilePath);

                if (Directory.Exists(targetDir))
                {
                    File.Copy(filePath, destinationFilePath, true);
                    logger.Log("FDC_Logo.png copied to " + destinationFilePath);
                    return true;
                }

                logger.Log("FDC_Logo.png install path:" + destinationFilePath + " not existing");
                return true;
            }
            catch (Exception e)
            {
                logger.Log("Error copying Logo file to program folder");
                logger.Log(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Keys are inf paths relative to the ModemDrivers folder; Install passes each key to
        /// InstallDriver and reads no values.
        /// </summary>
        private static Dictionary<String, String[]> ModemDriverMappingNew = new Dictionary<String, String[]>()
        {
            // installer v.2
            { "TXU10Treiberzertifiziert\\TXU10_Device.inf", new String[] {"PID_0205", "TXU10", "TXU10", "06/12/2012 1.0.0.0"} },
            { "TXU10Treiberzertifiziert\\TXU10_Port.inf", new String[] {"PID_0205", "TXU10", "TXU10", "06/12/2012 1.0.0.0"} },
            { "TXU10\\ftdibus.inf", new String[] {"PID_6001", "TXU10", "TXU10", "08/16/2017 2.12.28.0"} },
            { "TXU10\\ftdiport.inf", new String[] {"PID_6001", "TXU10", "TXU10", "08/16/2017 2.12.28.0"} },
            { "FXA291\\Win7_64bit\\VCP\\cdiport.inf", new String[] {"PID_E510", "FXA 291", "FXA291", "11/16/2010 2.8.8.0"} },
            { "FXA291\\Win7_64bit\\VCP\\cdibus.inf", new String[] {"PID_E510", "FXA 291", "FXA291", "11/16/2010 2.8.8.0"} },
            { "FXA195\\fxa195.inf", new String[] {"PID_8135", "FXA195", "FXA195", "7/21/2010 6.1.0.0"} }
        };

        
    }
}

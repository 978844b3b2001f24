/*
 * Runs both driver installers as real processes under Mono in a fresh folder and reads their log
 * files. Prepare copies the program into an empty app folder and can add two driver folders with
 * one .inf each. It also builds an environment whose PATH starts with the Windows tools folder, so
 * that folder's pnputil is found first. The store and data folders sit beside the app folder
 * inside the same unique parent, so runs never see each other's files. The tests then check which
 * .inf files reached the store and what was logged for present, absent and missing files.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 004 ModemDriverInstaller and 001 DriverInstaller (run by Mono's installutil): each present
    /// mapped .inf reaches the PnPutil stand-in, each absent one and a missing folder are logged.
    /// </summary>
    public class InstallerTests
    {
        private static (string App, Dictionary<string, string> Environment) Prepare(string program, bool withDrivers)
        {
            var app = Stand.NewFolder("app folder");
            File.Copy(Path.Combine(Stand.Bin, program), Path.Combine(app, program));
            if (withDrivers)
            {
                Directory.CreateDirectory(Path.Combine(app, "ModemDrivers", "TXU10"));
                Directory.CreateDirectory(Path.Combine(app, "ModemDrivers", "FXA195"));
                File.WriteAllText(Path.Combine(app, "ModemDrivers", "TXU10", "ftdibus.inf"), "[Version]");
                File.WriteAllText(Path.Combine(app, "ModemDrivers", "FXA195", "fxa195.inf"), "[Version]");
            }
            // MONO_IOMAP=all lets Mono resolve the programs' backslash and case-mismatched paths
            // on this file system.
            var environment = new Dictionary<string, string>
            {
                ["PATH"] = Stand.WindowsTools() + ":" + System.Environment.GetEnvironmentVariable("PATH"),
                ["MONO_IOMAP"] = "all",
                ["PNPUTIL_STORE"] = Path.Combine(app, "..", "store"),
                ["XDG_DATA_HOME"] = Path.Combine(app, "..", "data"),
            };
            return (app, environment);
        }

        private static string RunModemDriverInstaller(bool withDrivers, out string app)
        {
            var prepared = Prepare("ModemDriverInstaller.exe", withDrivers);
            app = prepared.App;
            var result = Stand.Run("mono", "ModemDriverInstaller.exe", app, prepared.Environment);
            Assert.Equal(0, result.ExitCode);
            // The modem installer's log is read from below XDG_DATA_HOME, which points into this
            // run's parent folder.
            var log = File.ReadAllText(Path.Combine(prepared.Environment["XDG_DATA_HOME"], "FieldDeviceConfigurator", "modem_driver_install_log.txt"));
            // The closing prompt appears in the output; Run closes standard input before reading,
            // so no key is ever sent.
            Assert.Contains("Press any key to exit the installer", result.Output);
            return log;
        }

        private static string RunDriverInstaller(bool withDrivers, out string app)
        {
            var prepared = Prepare("DriverInstaller.dll", withDrivers);
            app = prepared.App;
            // installutil loads the library and runs its installer, and 'OnCommitted' in the
            // output shows the commit step was reached.
            var result = Stand.Run("mono", "/usr/lib/mono/4.5/installutil.exe DriverInstaller.dll", app, prepared.Environment);
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("OnCommitted", result.Output);
            // This installer writes its log into the app folder, not under XDG_DATA_HOME.
            return File.ReadAllText(Path.Combine(app, "install_log.txt"));
        }

        [Fact]
        public void ModemDriverInstallerAddsEachPresentDriverThroughPnPutil()
        {
            var log = RunModemDriverInstaller(true, out var app);
            var drivers = Path.Combine(app, "ModemDrivers");

            // Logged paths join the forward-slash folder from Path.Combine with the installer's
            // own backslash subpath.
            Assert.Contains($"Output: Driver package added successfully: ftdibus.inf (/add-driver {drivers}/TXU10\\ftdibus.inf /subdirs /install)", log);
            Assert.Contains("Exitcode: 0", log);
            Assert.Contains($"Driver file {drivers}/TXU10\\ftdiport.inf does not exist! Please check file path", log);
            Assert.Contains($"Driver file {drivers}/SFP20\\USB_IOLINK_2_DRIVER.inf does not exist!", log);
            Assert.True(File.Exists(Path.Combine(app, "..", "store", "ftdibus.inf")));
            // fxa195.inf exists on disk, but the modem installer does not add it to the store.
            Assert.False(File.Exists(Path.Combine(app, "..", "store", "fxa195.inf")));
        }

        [Fact]
        public void DriverInstallerAddsEachPresentDriverThroughCmd()
        {
            var log = RunDriverInstaller(true, out var app);
            var drivers = Path.Combine(app, "ModemDrivers");

            Assert.Contains($"###### Install driver file: {drivers}/FXA195\\fxa195.inf", log);
            Assert.Contains($"Output: Driver package added successfully: fxa195.inf (/add-driver {drivers}/FXA195\\fxa195.inf /subdirs /install)", log);
            Assert.Contains("Output: Driver package added successfully: ftdibus.inf", log);
            // This installer logs 'ExitCode', while the modem installer logs 'Exitcode'.
            Assert.Contains("ExitCode: 0", log);
            Assert.Contains($"Driver file {drivers}/FXA291\\Win7_64bit\\VCP\\cdibus.inf does not exist! Please check file path", log);
        }

        [Fact]
        public void InstallersLogAMissingDriverFolder()
        {
            var log = RunModemDriverInstaller(false, out var app);
            // Without a ModemDrivers folder each installer still exits with 0 and logs the missing
            // directory.
            Assert.Contains($"Directory {Path.Combine(app, "ModemDrivers")} does not exist! Please check path", log);

            log = RunDriverInstaller(false, out app);
            Assert.Contains($"Directory {Path.Combine(app, "ModemDrivers")} does not exist! Please check path", log);
        }
    }
}

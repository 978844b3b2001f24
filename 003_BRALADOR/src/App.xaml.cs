/*
 * Starts the tool. It configures NLog to write every Debug-and-above message to a file under the
 * executable's folder, then shows a splash screen taken from an assembly in that folder. It
 * applies the configured culture to all WPF elements, checks the command-line arguments, and opens
 * the main window with the optional file path. Unhandled exceptions from worker threads and from
 * the UI dispatcher are written to the same log through the shared static logger.
 */
namespace BRALADOR
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using NLog;
    using NLog.Config;
    using NLog.Layouts;
    using NLog.Targets;
    using BRALADOR.Common;
    using BRALADOR.Views;

    /// <summary>
    /// Interaction logic for App.xaml.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Shared by both exception handlers. It writes to the file only after InitLogger has set
        /// LogManager.Configuration, whose rule matches every logger name.
        /// </summary>
        private static readonly Logger logger = LogManager.GetLogger("FDCTool");

        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        public App()
        {
            // The process ends when the main window closes, even if other windows are still open.
            this.ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        /// <summary>
        /// Checks if any of the command line arguments is invalid to the application.
        /// </summary>
        /// <param name="args">Collection of command line arguments.</param>
        /// <returns>Validity of the list of given arguments.</returns>
        private static bool HasInvalidArguments(System.Collections.Generic.IReadOnlyList<string> args)
        {
            // More than one argument is always rejected. No arguments is accepted, and the window
            // then opens without a file.
            if (args.Count > 1)
            {
                return true;
            }
            else if (args.Count == 1)
            {
                var filePath = new FileInfo(args[0]);
                // An argument is rejected only when the file is missing and its extension is not
                // .json. For example, a missing data.json or an existing notes.txt passes, while a
                // missing notes.txt fails. Extension includes the dot and is compared
                // case-sensitively, so .JSON does not match.
                return !filePath.Exists && filePath.Extension != ".json";
            }

            return false;
        }

        /// <summary>
        /// Handles application start.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            this.InitLogger();

            // The splash image is a resource of this program.
            var splash = new SplashScreen(Assembly.GetExecutingAssembly(), "splashscreen2.png");

            // Passing true closes the splash automatically once the application has finished
            // loading.
            splash.Show(true);

            CultureHandler.UpdateDefinedCulture(true);

            // Without this override, WPF elements default their Language to en-US, and bindings
            // would format numbers and dates that way. OverrideMetadata may run only once per
            // type.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));

            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Catches exceptions from non-UI threads. UI-thread exceptions go to the dispatcher
            // handler wired in App.xaml.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.CurrentDomain_UnhandledException);

            if (HasInvalidArguments(e.Args))
            {
                this.Shutdown();
                return;
            }

            // A single argument is passed as the file to load. Otherwise null opens an empty
            // window.
            var window = e.Args.Length == 1
                ? new MainWindowView(e.Args[0])
                : new MainWindowView(null);

            base.OnStartup(e);

            window.Show();
        }

        /// <summary>
        /// Initialize logger.
        /// </summary>
        private void InitLogger()
        {
            var config = new LoggingConfiguration();

            var target = new FileTarget();
            config.AddTarget("logfile", target);

            // ${basedir} resolves to the application folder, so every run appends to the same file
            // in its logs subfolder.
            target.FileName = "${basedir}/logs/LogFile.log";
            // Each line holds only the timestamp and the message, so the level and logger name are
            // not recorded.
            target.Layout = "${date:format=dd/MM/yyyy HH\\:mm\\:ss tt} - ${message}";

            // The wildcard sends Debug and every higher level from any logger to the file.
            var rule = new LoggingRule("*", LogLevel.Debug, target);

            config.LoggingRules.Add(rule);

            LogManager.Configuration = config;
        }

        /// <summary>
        /// Handle unhandled exception.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            // Logs the message, the inner exception and the stack trace as separate entries.
            // IsTerminating tells whether the runtime ends the process after this handler.
            logger.Error("Error Message: " + ex.Message);
            logger.Error("Inner Exception: " + ex.InnerException?.ToString());
            logger.Error("Stack Trace: " + ex.StackTrace);
            logger.Fatal("Termination: {0}", e.IsTerminating);
            logger.Error("Program is exiting!");
        }

        /// <summary>
        /// Handle unhandled exception.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            // Logs the same details as the domain handler. e.Handled is left unchanged, so WPF
            // still treats the exception as unhandled.
            logger.Error("Error Message: " + ex.Message);
            logger.Error("Inner Exception: " + ex.InnerException?.ToString());
            logger.Error("Stack Trace: " + ex.StackTrace);
            logger.Error("Program is exiting!");
        }
    }
}

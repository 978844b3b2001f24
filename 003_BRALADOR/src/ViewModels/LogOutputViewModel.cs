/*
 * Collects LoggingMessage items sent through the default Messenger into an observable list that
 * the view binds to, with the newest at index 0, and drops the oldest entry once the list reaches
 * its cap. When the application settings enable logging, each incoming message is also formatted
 * into padded lines and written to a file logger and a console logger, which are created on first
 * use and then kept in LoggerProvider. The commands created in the constructor all work on that
 * same list: two build identical tab-separated text for a save dialog or the clipboard, one
 * empties it, one flips the hex display flag, and one asks a message receiver to open the log
 * folder. The hex flag is copied onto each message at the moment it is added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Jalvirio.Logging;
using Microsoft.Win32;
using BRALADOR.Common;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.Common.Resources;
using BRALADOR.ViewModels.Commands;

namespace BRALADOR.ViewModels
{
    public class LogOutputViewModel : BRALADOR.ViewModels.BaseClasses.ViewModelBase
    {
        #region Constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogOutputViewModel()
        {
            SaveToFile = new ActionCommand(OnSaveToFile);
            CopyToClipboard = new ActionCommand(OnCopyToClipboard);
            ClearMessageList = new ActionCommand(OnClearMessageList);
            ToogleHexDecCommand = new ActionCommand(OnToogleHexDecCommand);
            OpenLogFilesCommand = new ActionCommand(OnOpenLogFiles);

            // Every LoggingMessage sent through the default Messenger from now on reaches
            // AddCommunicationMessage, which is the only path that applies the hex flag, the size
            // cap and file or console logging.
            Messenger.Default.Register<LoggingMessage>(this, AddCommunicationMessage);

            CommunicationReport = new ObservableCollection<LoggingMessage>();
        }
        #endregion

        #region Public Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCommunicationMessage(LoggingMessage message)
        {
            // The list is bound to the view, so it changes on the UI thread only.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.Invoke(() => AddCommunicationMessage(message));
                return;
            }

            // The current display mode is copied onto the message when it arrives, so a later
            // toggle does not change this value through this method.
            message.ToHexFormat = ShowHexadecimal;
            CommunicationReport.Insert(0, message);

            // Logging
            if (ViewModelProvider.GetInstance<ApplicationSettingsViewModel>().DoLogging)
            {
                // Both loggers are looked up on every message and are created only while none is
                // registered yet, so all later messages reuse the same file and console output.
                FileLogger fileLogger = LoggerProvider.GetInstance<FileLogger>();
                ConsoleLogger consoleLogger = LoggerProvider.GetInstance<ConsoleLogger>();

                // The log folder sits under the user's local application data folder. It is
                // checked and created on each logged message, so it is recreated if it was deleted
                // while the program runs.
                string logFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Strings.SettingsPath);
                if (!Directory.Exists(logFolder))
                    Directory.CreateDirectory(logFolder);

                if (fileLogger == null)
                {
                    // The file name carries the time the first message was logged, in
                    // yyyyMMdd_HHmmss form, so each run that logs anything gets its own file.
                    string fileName = string.Format("Communication_{0:yyyyMMdd_HHmmss}.log", DateTime.Now);
                    fileLogger = new FileLogger(new SingleLineFormatter(), Path.Combine(logFolder, fileName));
                    LoggerProvider.Register<FileLogger>(fileLogger);
                    fileLogger.Info("File logger created");
                }

                if (consoleLogger == null)
                {
                    consoleLogger = new ConsoleLogger(new SingleLineFormatter());
                    LoggerProvider.Register<ConsoleLogger>(consoleLogger);
                    fileLogger.Info("Console logger created");
                }

                // PadRight only widens a field and never cuts it, so a text longer than its width
                // pushes the later columns right. A null field becomes empty text with no padding,
                // which also shifts the columns that follow it.
                string fileLine = string.Format("{0} {1} {2} {3} {4} {5}",
                    message?.ErrorCode?.PadRight(10),
                    message?.ErrorText?.PadRight(40),
                    message?.ParameterName?.PadRight(40),
                    message?.AddressLog?.PadRight(10),
                    message?.Value,
                    message?.RawValue);

                string consoleLine = string.Format("{0} {1} {2} {3}",
                    message?.ErrorCode?.PadRight(10),
                    message?.ErrorText?.PadRight(40),
                    message?.ParameterName?.PadRight(40),
                    message?.Value);

                // Only Info, Warn and Error are written. A message with any other level still
                // appears in the list but goes to neither logger.
                if (message.LogLevel == LogLevel.Info)
                {
                    fileLogger.Info(fileLine);
                    consoleLogger.Info(consoleLine);
                }
                if (message.LogLevel == LogLevel.Warn)
                {
                    fileLogger.Warn(fileLine);
                    consoleLogger.Warn(consoleLine);
                }
                if (message.LogLevel == LogLevel.Error)
                {
                    fileLogger.Error(fileLine);
                    consoleLogger.Error(consoleLine);
                }
            }

            // Reset to zero for every added message, and the setter raises a change notification
            // even when the value is already zero.
            PositonMarker = 0;
            // The message is inserted first and the oldest one trimmed afterwards. For example,
            // with 9,999 entries the insert makes 10,000, which meets the check, so the last entry
            // is removed and 9,999 remain.
            if (CommunicationReport.Count >= 10000)
                CommunicationReport.RemoveAt(CommunicationReport.Count - 1);
        }

        /// <summary>
        /// Saves the communication output to a CSV file.
        /// </summary>
        /// <param name="value">Not used</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSaveToFile(object value)
        {
            StringBuilder csvString = new StringBuilder();
            // The list is walked from index 0, so the newest message is the first line of the
            // file. Each line holds eight tab-separated fields in a fixed order.
            foreach (LoggingMessage message in commReport)
            {
                csvString.AppendLine(string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}",
                    message.LogLevel,
                    message.Time,
                    message.ErrorCode,
                    message.ErrorText,
                    message.ParameterName,
                    message.AddressLog,
                    message.Value,
                    message.RawValue));
            }

            SaveFileDialog dlg = new SaveFileDialog()
            {
                FileName = "Communication",
                DefaultExt = ".csv",
                Filter = "CSV Files|*.csv|All Files|*.*"
            };

            // The text is built before the dialog opens. If the user cancels, nothing is written;
            // if they confirm, any existing file at the chosen path is overwritten.
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                File.WriteAllText(dlg.FileName, csvString.ToString());
            }
        }

        /// <summary>
        /// Clears the communication output
        /// </summary>
        /// <param name="value">Not used</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnClearMessageList(object value = null)
        {
            // Clears the existing collection in place, so views bound to it update without the
            // CommunicationReport setter or a property change being involved.
            commReport.Clear();
        }

        /// <summary>
        /// Switches the values of all communication outputs to
        /// hexadeciaml or decimal format
        /// </summary>
        /// <param name="value">Not used</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnToogleHexDecCommand(object value)
        {
            // The flag applies to the messages shown and to those that arrive later.
            ShowHexadecimal = !ShowHexadecimal;
            foreach (var message in CommunicationReport)
                message.ToogleFormat(ShowHexadecimal);
        }

        /// <summary>
        /// Opens a file explorer on the folder of the log files
        /// </summary>
        /// <param name="value">Not used</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnOpenLogFiles(object value)
        {
            // Opening the folder is left to whatever receiver is registered for
            // OpenLogFilesPathMessage; this class only sends the request.
            Messenger.Default.Send(new OpenLogFilesPathMessage( ));
        }

        /// <summary>
        /// Copies the table of communication messages to the clipboard
        /// </summary>
        /// <param name="value">Not used</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCopyToClipboard(object value)
        {
            //Copying into Clipboard requires a STA Thread, otherwise ExceptionHandling. The thread
            // copies the messages listed now, as new ones go into the list on this thread.
            var messages = new List<LoggingMessage>(commReport);
            Thread thread = new Thread(() => CopyToClipboardTask(messages));
            thread.SetApartmentState(ApartmentState.STA);
            // The thread is started and not joined, so the command returns before the copy has
            // finished.
            thread.Start();
        }

        /// <summary>
        /// Task for copying content to clipboard
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyToClipboardTask(List<LoggingMessage> messages)
        {
            StringBuilder results = new StringBuilder();

            foreach (LoggingMessage message in messages)
            {
                // Uses the same eight-field, tab-separated layout and newest-first order as
                // OnSaveToFile, so pasted text matches a saved file.
                results.AppendLine(string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}",
                    message.LogLevel,
                    message.Time,
                    message.ErrorCode,
                    message.ErrorText,
                    message.ParameterName,
                    message.AddressLog,
                    message.Value,
                    message.RawValue));
            }

            Clipboard.SetText(results.ToString());
        }
        #endregion

        #region Public Properties  
        public ObservableCollection<LoggingMessage> CommunicationReport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return commReport; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Replacing the collection raises a change notification, so bound views switch to
                // it. New messages then go into whichever collection is current at the time.
                commReport = value;
                OnPropertyChanged(nameof(CommunicationReport));
            }
        }

        /// <summary>
        /// Last set message; setting it also inserts it at the top of the communication report
        /// </summary>
        public LoggingMessage Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return commMessage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                commMessage = value;
                // This setter inserts the message directly at the top. It does not apply the hex
                // flag, the size cap or the logging that AddCommunicationMessage performs.
                CommunicationReport.Insert(0, value);
                OnPropertyChanged(nameof(Message));
            }
        }

        public int PositonMarker
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return positionMarker; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                positionMarker = value;
                OnPropertyChanged(nameof(PositonMarker));
            }
        }

        public bool ShowHexadecimal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return showHexadecimal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                showHexadecimal = value;
                OnPropertyChanged(nameof(ShowHexadecimal));
            }
        }
        #endregion

        #region Commands
        public ICommand SaveToFile { get; }

        public ICommand CopyToClipboard { get; }

        public ICommand ClearMessageList { get; }

        public ICommand ToogleHexDecCommand { get; }

        public ICommand OpenLogFilesCommand { get; }
        #endregion

        #region Private Fields
        /// <summary>
        /// Backing store for CommunicationReport. The commands and the clipboard thread read this
        /// field directly rather than going through the property.
        /// </summary>
        private ObservableCollection<LoggingMessage> commReport;
        private LoggingMessage commMessage;
        private int positionMarker;
        private bool showHexadecimal;
        #endregion
    }
}

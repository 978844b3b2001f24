/*
 * Drives the save/restore screen through the shared messenger: the two commands only broadcast a
 * request to save device data to a file or to restore it, and the work is done by whatever
 * receives those messages. Progress comes back as SaveRestoreNotificationMessage, whose text
 * replaces NotificationMessage on each update. A SaveRestoreFinalNotificationMessage ends a run:
 * it clears the progress text, opens the dialog and puts the result text in Info. The
 * acknowledgment command then closes the dialog, so the handlers fit the order request, any number
 * of progress messages, one final message, acknowledgment.
 */
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Commands;
using BRALADOR.ViewModels.Project;
using System;
using System.Windows;
using System.Windows.Input;

namespace BRALADOR.ViewModels
{
    /// <summary>
    /// Contains the Save/Restore user interface view model (SaveRestoreViewModel).
    /// </summary>
    public class SaveRestoreViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds only the latest progress text; each progress message replaces it rather than
        /// appending.
        /// </summary>
        private string notificationMessage;
        private bool isDialogOpen;
        private string info;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SaveRestoreViewModel()
        {
            SaveToFileCommand = new ActionCommand(OnSaveToFileCommand);
            RestoreFromFileCommand = new ActionCommand(OnRestoreFromFileCommand);
            AcknowledgmentCommand = new ActionCommand(OnAcknowledgmentCommand);
            // Two separate registrations let progress and the final result take different paths:
            // progress only updates text, while the final message also opens the dialog.
            Messenger.Default.Register<SaveRestoreNotificationMessage>(this, OnSaveRestoreNotificationMessage);
            Messenger.Default.Register<SaveRestoreFinalNotificationMessage>(this, OnSaveRestoreFinalNotificationMessage);
        }

        ~SaveRestoreViewModel()
        {
        }

        /// <summary>
        /// Gets or sets the notification message
        /// </summary>
        public string NotificationMessage
        {
            get
            {
                return notificationMessage;
            }
            set
            {
                notificationMessage = value;
                OnPropertyChanged("NotificationMessage");
            }
        }

        /// <summary>
        /// Gets or sets whether the dialog box is open
        /// </summary>
        public bool IsDialogOpen
        {
            get
            {
                return isDialogOpen;
            }
            set
            {
                isDialogOpen = value;
                OnPropertyChanged("IsDialogOpen");
            }
        }

        /// <summary>
        /// Gets or sets the dialog box info text
        /// </summary>
        public string Info
        {
            get
            {
                return info;
            }
            set
            {
                info = value;
                OnPropertyChanged("Info");
            }
        }


        /// <summary>
        /// SaveToFile Command
        /// </summary>
        public ICommand SaveToFileCommand { get; }

        /// <summary>
        /// RestoreFromFile Command
        /// </summary>
        public ICommand RestoreFromFileCommand { get; }

        /// <summary>
        /// Acknowledgment Command
        /// </summary>
        public ICommand AcknowledgmentCommand { get; }

        #region Private Methods

        /// <summary>
        /// Action to take when SaveToFile command is initiated.
        /// </summary>
        /// <param name="parameter"></param>
        private void OnSaveToFileCommand(object parameter)
        {
            // Only a request is sent; this view model learns the outcome solely through the
            // notification messages it registered for.
            Messenger.Default.Send(new SaveDataFromDeviceMessage());
        }

        /// <summary>
        /// Action to take when RestoreFromFile command is initiated.
        /// </summary>
        /// <param name="parameter"></param>
        private void OnRestoreFromFileCommand(object parameter)
        {
            // Like saving, restoring is just a broadcast; no file choice or device access happens
            // in this class.
            Messenger.Default.Send(new RestoreDataToDeviceMessage());
        }

        /// <summary>
        /// Action to take when Acknowledgment command is initiated.
        /// </summary>
        /// <param name="parameter"></param>
        private void OnAcknowledgmentCommand(object parameter)
        {
            // Closing leaves Info as it was; the next final message overwrites it.
            IsDialogOpen = false;
        }

        /// <summary>
        /// Action to take when a save/restore notification message is received.
        /// </summary>
        /// <param name="parameter"></param>
        private void OnSaveRestoreNotificationMessage(object parameter)
        {
            // The message arrives as object and is cast back to its registered type; MessageData
            // must be non-null for ToString to succeed.
            NotificationMessage = ((SaveRestoreNotificationMessage)parameter).MessageData.ToString();
        }

        /// <summary>
        /// Action to take when the final save/restore notification message is received.
        /// </summary>
        /// <param name="parameter"></param>
        private void OnSaveRestoreFinalNotificationMessage(object parameter)
        {
            // Clearing the progress text first means the screen behind the dialog no longer shows
            // the last step once the result is shown.
            NotificationMessage = "";
            IsDialogOpen = true;
            // Same cast and non-null MessageData rule as for progress messages.
            Info = ((SaveRestoreFinalNotificationMessage)parameter).MessageData.ToString();
        }
        #endregion

        public void Initialize()
        {
            // Do nothing        
        }
    }
}

/*
 * Shows the settings view model handed in through Initialize, and opens a message dialog whenever
 * a ShowMessageOnDialogHostMessage arrives through the shared messenger. The message handler sets
 * IsDialogOpen and Info, which the view binds to. From that dialog, the restart command only
 * broadcasts a RestartToolMessage for another receiver to act on, while the abort command just
 * closes the dialog.
 */
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Commands;
using BRALADOR.ViewModels.Project;
using System.Windows.Input;

namespace BRALADOR.ViewModels
{
    /// <summary>
    /// Contains the application settings viewmodel (ApplicationSettings)
    /// </summary>
    public class SettingsViewModel : ViewModelBase
    {
        private ApplicationSettingsViewModel applicationSettingsViewModel;
        private bool isDialogOpen;
        private string info;

        public SettingsViewModel()
        {
            // The handler receives the message as object and casts it back to the registered type.
            Messenger.Default.Register<ShowMessageOnDialogHostMessage>(this, OnShowMessageOnDialogHostMessage);
            RestartToolCommand = new ActionCommand(OnRestartToolCommand);
            AbortRestartToolCommand = new ActionCommand(OnAbortRestartToolCommand);
        }

        #region Commands

        public ICommand RestartToolCommand { get; }

        public ICommand AbortRestartToolCommand { get; }

        #endregion

        public ApplicationSettingsViewModel ApplicationSettingsViewModel
        {
            get
            {
                return applicationSettingsViewModel;
            }
            set
            {
                applicationSettingsViewModel = value;
                OnPropertyChanged("ApplicationSettingsViewModel");
            }
        }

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

        #region Private Methods

        private void OnRestartToolCommand(object parameter)
        {
            // This neither closes the dialog nor restarts anything here; it only notifies
            // whichever receiver is registered for RestartToolMessage.
            Messenger.Default.Send(new RestartToolMessage());
        }

        private void OnAbortRestartToolCommand(object parameter)
        {
            // Only the dialog is hidden; Info keeps its text until the next message overwrites it.
            IsDialogOpen = false;
        }

        private void OnShowMessageOnDialogHostMessage(object parameter)
        {
            IsDialogOpen = true;
            // MessageData must be non-null, since ToString is called on it directly.
            Info = ((ShowMessageOnDialogHostMessage)parameter).MessageData.ToString();
        }

        #endregion

        public void Initialize(ApplicationSettingsViewModel applicationSettingsViewModel)
        {
            // Goes through the property so bound views get the change notification.
            this.ApplicationSettingsViewModel = applicationSettingsViewModel;
        }
    }
}

/*
 * Drives the report dialog: the user picks standard or expert mode, starts a report, watches
 * progress text and finally acknowledges a completion dialog. The constructor subscribes to two
 * messenger notifications. Progress notifications replace NotificationMessage, while the final one
 * clears that text, opens the dialog and puts its own text in Info until the acknowledgement
 * command closes the dialog. The two mode flags are kept opposite by each setter writing the
 * negation into the other, and the create command sends only the expert flag.
 */
namespace BRALADOR.ViewModels
{
    using BRALADOR.Common.Messaging;
    using BRALADOR.Common.Messaging.Messages;
    using BRALADOR.ViewModels.BaseClasses;
    using BRALADOR.ViewModels.Commands;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Input;

    /// <summary>
    /// This ViewModel is used by the create report view.
    /// </summary>
    [SuppressMessage("WpfAnalyzers.DependencyProperty", "WPF0041:Set mutation mode.", Justification = "Don't know why")]
    public class CreateReportViewModel : ViewModelBase
    {
        private string notificationMessage;
        /// <summary>
        /// Becomes true when the final notification arrives and false through the acknowledgement
        /// command.
        /// </summary>
        private bool isDialogOpen;
        private string info;
        /// <summary>
        /// isStandardMode and isExpertMode are kept as opposites by their setters; both start false
        /// until the constructor selects standard mode.
        /// </summary>
        private bool isStandardMode;
        private bool isExpertMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateReportViewModel"/> class.
        /// </summary>
        public CreateReportViewModel()
        {
            // Registration happens at construction with this instance as recipient, so
            // notifications arrive whether or not Initialize has been called.
            Messenger.Default.Register<CreateReportNotificationMessage>(this, this.OnCreateReportNotificationMessage);
            Messenger.Default.Register<CreateReportFinalNotificationMessage>(this, this.OnCreateReportFinalNotificationMessage);

            this.CreateReportCommand = new ActionCommand(this.OnCreateReportCommand);
            this.AcknowledgmentCommand = new ActionCommand(this.OnAcknowledgmentCommand);

            // Trace: the standard flag goes from false to true, then IsExpertMode is set to false,
            // which it already is, so that setter returns at once and exactly one flag is true.
            this.IsStandardMode = true;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CreateReportViewModel"/> class.
        /// </summary>
        ~CreateReportViewModel()
        {
        }

        /// <summary>
        /// Gets or sets NotificationMessage.
        /// </summary>
        public string NotificationMessage
        {
            get
            {
                return this.notificationMessage;
            }

            set
            {
                this.notificationMessage = value;
                this.OnPropertyChanged(nameof(this.NotificationMessage));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a dialogue is open.
        /// </summary>
        public bool IsDialogOpen
        {
            get
            {
                return this.isDialogOpen;
            }

            set
            {
                this.isDialogOpen = value;
                this.OnPropertyChanged(nameof(this.IsDialogOpen));
            }
        }


        /// <summary>
        /// Gets or sets a value indicating Info.
        /// </summary>
        public string Info
        {
            get
            {
                return this.info;
            }

            set
            {
                this.info = value;
                // The property name is passed as a literal rather than with nameof, so it must be
                // kept equal to the property's name for change notifications to match.
                this.OnPropertyChanged("Info");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if is in standard mode.
        /// </summary>
        public bool IsStandardMode
        {
            get
            {
                return this.isStandardMode;
            }

            set
            {
                // The equality guard ends the mutual updates. Setting standard to false sets
                // expert to true, which sets standard to false again; that call now returns here
                // instead of recursing without end.
                if (this.isStandardMode == value)
                {
                    return;
                }

                this.isStandardMode = value;

                this.OnPropertyChanged(nameof(this.IsStandardMode));

                // The change is raised before the partner flag is updated, so a listener called at
                // that moment sees both flags with the same value.
                this.IsExpertMode = !this.IsStandardMode;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if is in expert mode.
        /// </summary>
        public bool IsExpertMode
        {
            get
            {
                return this.isExpertMode;
            }

            set
            {
                if (this.isExpertMode == value)
                {
                    return;
                }

                this.isExpertMode = value;

                this.OnPropertyChanged(nameof(this.IsExpertMode));

                this.IsStandardMode = !this.IsExpertMode;
            }
        }

        /// <summary>
        /// Gets RelayCommand for the CreateReportCommand.
        /// </summary>
        public ICommand CreateReportCommand { get; }

        /// <summary>
        /// Gets RelayCommand for the AcknowledgmentCommnad.
        /// </summary>
        public ICommand AcknowledgmentCommand { get; }

        /// <summary>
        /// Invoked when the CreateReportCommand is invoked.
        /// </summary>
        private void OnCreateReportCommand(object parameter)
        {
            // Only the expert flag is sent: true requests expert mode and false means standard
            // mode.
            Messenger.Default.Send(
               new CreateReportMessage()
               {
                   MessageData = this.IsExpertMode
               });
        }

        /// <summary>
        /// Invoked when the AcknowledgmentCommnad is invoked.
        /// </summary>
        private void OnAcknowledgmentCommand(object parameter)
        {
            // Closing leaves Info and NotificationMessage unchanged; the next final notification
            // overwrites Info.
            this.IsDialogOpen = false;
        }

        /// <summary>
        /// Handles the CreateReportNotificationMessage from Messenger instance.
        /// </summary>
        /// <param name="parameter">Message parameter.</param>
        private void OnCreateReportNotificationMessage(object parameter)
        {
            // MessageData is converted with ToString, so it must be non-null. Each progress
            // notification replaces the previous text rather than appending to it.
            this.NotificationMessage = ((CreateReportNotificationMessage)parameter).MessageData.ToString();
        }

        /// <summary>
        /// Handles the CreateReportFinalNotificationMessage from Messenger instance.
        /// </summary>
        /// <param name="parameter">Message parameter.</param>
        private void OnCreateReportFinalNotificationMessage(object parameter)
        {
            // The progress text is cleared and the dialog flag set before the final text is
            // assigned to Info.
            this.NotificationMessage = string.Empty;

            this.IsDialogOpen = true;

            this.Info = ((CreateReportFinalNotificationMessage)parameter).MessageData.ToString();
        }

        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public void Initialize()
        {
        }
    }
}

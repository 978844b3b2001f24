/*
 * Connects the UI to a device link held in an ICommInterfaceViewModel. The constructor subscribes
 * to messenger messages and turns them into connect, disconnect, read and write calls. Long work
 * runs on thread-pool tasks: a one-shot read of the full parameter list that updates progress and
 * timings, a loop that rereads chosen parameters every 500 ms, a loop that rereads dynamic menu
 * entries every 3 s, and a link poll every 4 s. The cyclic loops and single reads lock on the comm
 * interface object so their traffic does not interleave, and they stop when cancelAllThreads is
 * set after a disconnect. Any failed read or poll sends a LogoutMessage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DeviceModel_WS_FDC;
using Jalvirio.Logging;
using BRALADOR.Common;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.CommInterfaces;
using BRALADOR.ViewModels.Helpers;
using BRALADOR.ViewModels.Interfaces;
using BRALADOR.ViewModels.Project;
using Visibility = System.Windows.Visibility;

namespace BRALADOR.ViewModels
{
    /// <summary>
    /// Holds link state, progress and timing properties for binding; each setter raises
    /// OnPropertyChanged even when the value is unchanged, including when called from worker
    /// threads.
    /// </summary>
    public class CommunicationViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Full parameter list, replaced whenever a collection of this exact type is sent through
        /// the messenger; read by index by ReadAllParametersTask.
        /// </summary>
        private ViewModelCollection<ParameterViewModel, Parameter> parameterList;
        /// <summary>
        /// Replaced by UpdateParamCyclicListMessage; the 500 ms loop reads this property again on
        /// every index step, so a replacement takes effect in the middle of a pass.
        /// </summary>
        private ObservableCollection<ParameterViewModel> parameterListCyclicReading;
        /// <summary>
        /// ButtonViewModel entries are skipped by the menu loop; every other entry is cast to
        /// ParameterViewModel.
        /// </summary>
        private ObservableCollection<IMenuEntryViewModel> menuParameterListCyclicReading;
        /// <summary>
        /// Also the lock object for cyclic and single reads, so every method that locks on it needs
        /// it to be non-null.
        /// </summary>
        private ICommInterfaceViewModel commInterface;
        /// <summary>
        /// Incremented once per parameter through the dispatcher and reset to 0 at the start of a
        /// full read; ReadWriteTotal is its end value.
        /// </summary>
        private int readWriteProgress;
        private int readWriteTotal;
        /// <summary>
        /// Milliseconds spent on the most recent single parameter of a full read, not an average.
        /// </summary>
        private long timeToReadParam;
        private long timeToReadParamList;
        /// <summary>
        /// Both stopwatches are reused and reset before each measurement.
        /// </summary>
        private readonly Stopwatch timerParam;
        private readonly Stopwatch timerParamList;
        private Visibility visibility;
        private bool isCommunicationWorking;
        /// <summary>
        /// Worker threads are captured through Thread.CurrentThread inside their tasks;
        /// ReadCyclically and ReadMenuCyclically abort the two cyclic ones.
        /// </summary>
        private Thread threadReadAll;
        private Thread threadCyclically;
        private Thread threadMenuParamsCyclically;
        /// <summary>
        /// Set after a disconnect, cleared at the start of each cyclic task, and checked once per
        /// loop pass while the lock is held.
        /// </summary>
        private bool cancelAllThreads;
        private ConnectMessage connectMessage;

        #endregion Private Members

        #region Public Properties

        public ICommInterfaceViewModel CommInterface
        {
            get => this.commInterface;
            set
            {
                this.commInterface = value;
                this.OnPropertyChanged("CommInterface");
            }
        }

        public ViewModelCollection<ParameterViewModel, Parameter> ParameterList
        {
            get => this.parameterList;
            set
            {
                this.parameterList = value;
                this.OnPropertyChanged("ParameterList");
            }
        }

        public ObservableCollection<ParameterViewModel> ParameterListCyclicReading
        {
            get => this.parameterListCyclicReading;
            set
            {
                this.parameterListCyclicReading = value;
                this.OnPropertyChanged("ParameterListCyclicReading");
            }
        }

        public ObservableCollection<IMenuEntryViewModel> MenuParameterListCyclicReading
        {
            get => this.menuParameterListCyclicReading;
            set
            {
                this.menuParameterListCyclicReading = value;
                this.OnPropertyChanged("MenuParameterListCyclicReading");
            }
        }

        public int ReadWriteProgress
        {
            get => this.readWriteProgress;
            set
            {
                this.readWriteProgress = value;
                this.OnPropertyChanged("ReadWriteProgress");
            }
        }

        public int ReadWriteTotal
        {
            get => this.readWriteTotal;
            set
            {
                this.readWriteTotal = value;
                this.OnPropertyChanged("ReadWriteTotal");
            }
        }

        public long TimeToReadParam
        {
            get => this.timeToReadParam;
            set
            {
                this.timeToReadParam = value;
                this.OnPropertyChanged("TimeToReadParam");
            }
        }

        public long TimeToReadParamList
        {
            get => this.timeToReadParamList;
            set
            {
                this.timeToReadParamList = value;
                this.OnPropertyChanged("TimeToReadParamList");
            }
        }

        public Visibility Visibility
        {
            get => this.visibility;
            set
            {
                this.visibility = value;
                this.OnPropertyChanged("Visibility");
            }
        }

        public bool IsCommunicationWorking
        {
            get => this.isCommunicationWorking;
            set
            {
                this.isCommunicationWorking = value;
                this.OnPropertyChanged("IsCommunicationWorking");
            }
        }
        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Handlers are registered for this instance from construction onward; the stopwatches
        /// exist before any message can arrive.
        /// </summary>
        public CommunicationViewModel()
        {
            this.timerParam = new Stopwatch();
            this.timerParamList = new Stopwatch();

            this.visibility = Visibility.Collapsed;

            // The full list arrives as the collection itself rather than wrapped in a message
            // class.
            Messenger.Default.Register<ViewModelCollection<ParameterViewModel, Parameter>>(this, this.OnChangeParameterList);

            Messenger.Default.Register<UpdateParamCyclicListMessage>(this, this.NotifyChangeParameterListCyclicReading);
            Messenger.Default.Register<UpdateMenuParamCyclicListMessage>(this, this.NotifyChangeMenuParameterListCyclicReading);

            Messenger.Default.Register<WriteSingleParameterMessage>(this, this.OnWriteSingleParameter);
            Messenger.Default.Register<ReadSingleParameterMessage>(this, this.ReadSingleParameter);

            Messenger.Default.Register<CommunicationStatusMessage>(this, this.OnCommunicationStatusMessage);

            // ParameterMessage carries a WatsonCommands value that WatsonCommand dispatches on.
            Messenger.Default.Register<ParameterMessage>(this, this.WatsonCommand);

            Messenger.Default.Register<ConnectMessage>(this, this.OnConnect);
            Messenger.Default.Register<DisconnectMessage>(this, this.OnDisconnect);
            Messenger.Default.Register<DeleteCommunicationMessage>(this, OnDeleteCommunication);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Sets the busy flag at once and returns before the link is closed; the closing, the wait
        /// and the cleanup all run on a background task.
        /// </summary>
        public void DisconnectFromDevice()
        {
            this.IsCommunicationWorking = true;

            string status = "Connection is closing...";
            Messenger.Default.Send(new LoggingMessage(LogLevel.Info, status));
            Messenger.Default.Send(new StatusBarNotificationMessage { MessageData = status });

            _ = Task.Factory.StartNew(() =>
                {
                    this.CommInterface.CloseConnection();

                    DateTime init = DateTime.Now;
                    // Spins without sleeping until IsConnected turns false or the Seconds
                    // component of the elapsed TimeSpan reaches 10; for example, at 10.2 s elapsed
                    // Seconds is 10 and the loop ends.
                    while (true)
                    {
                        if (DateTime.Now.Subtract(init).Seconds >= 10 || !this.CommInterface.IsConnected)
                        {
                            // Set on both exit paths, so the cyclic loops end on their next pass
                            // even if the link still reports connected.
                            this.cancelAllThreads = true;
                            break;
                        }
                    }

                    this.IsCommunicationWorking = false;
                    // An empty payload is sent once the close has finished.
                    Messenger.Default.Send(new CommunicationDataMessage { MessageData = string.Empty });
                });
        }

        /// <summary>
        /// Returns the dictionary from OpenConnection only when the interface reports connected
        /// afterwards; otherwise it shows "Communication error" and returns null.
        /// </summary>
        public Dictionary<string, string> ConnectToDevice()
        {
            string STR_MSG_CONNECTION = "Connection is being opened...";

            Messenger.Default.Send(new StatusBarNotificationMessage { MessageData = STR_MSG_CONNECTION});
            Messenger.Default.Send(new LoggingMessage(LogLevel.Info, STR_MSG_CONNECTION));

            Dictionary<string, string> packageTransferEth = this.CommInterface.OpenConnection();

            if (this.CommInterface.IsConnected)
            {
                return packageTransferEth;
            }
            else
            {
                Messenger.Default.Send(new StatusBarNotificationMessage { MessageData = "Communication error" });
            }

            return null;
        }

        /// <summary>
        /// Delegates to Poll; a false result makes DoPollingCommunicationTask send a logout.
        /// </summary>
        public bool VerifyCommunicationState() => this.CommInterface.Poll();

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Does nothing when no list has arrived yet or the link is down; the busy flag is set here
        /// so the UI reacts before the task starts.
        /// </summary>
        private void ReadAllParameters(bool readOnlySelected = false)
        {
            if (this.ParameterList == null || !this.CommInterface.IsConnected)
            {
                return;
            }

            this.IsCommunicationWorking = true;
            _ = Task.Factory.StartNew(() => this.ReadAllParametersTask(readOnlySelected));
        }

        /// <summary>
        /// With goOnReading false and a loop thread on record, that thread is aborted. Any other
        /// call starts a new task, so two calls with true run two loops that serialize on the lock.
        /// With false and no earlier loop, the task only clears cancelAllThreads and sets the
        /// culture.
        /// </summary>
        private void ReadCyclically(bool goOnReading)
        {
            if (this.CommInterface == null)
            {
                return;
            }

            if (!this.CommInterface.IsConnected)
            {
                return;
            }

            if (this.ParameterListCyclicReading == null)
            {
                return;
            }

            if (this.threadCyclically != null && !goOnReading)
            {
                this.threadCyclically.Abort();
                this.threadCyclically = null;
            }
            else
            {
                _ = Task.Factory.StartNew(() => this.ReadAllParametersCyclicallyTask(goOnReading));
            }

        }

        /// <summary>
        /// Same control rules as ReadCyclically, applied to the menu loop and its thread.
        /// </summary>
        private void ReadMenuCyclically(bool goOnReading)
        {
            if (this.CommInterface == null)
            {
                return;
            }

            if (!this.CommInterface.IsConnected)
            {
                return;
            }

            if (this.MenuParameterListCyclicReading == null)
            {
                return;
            }

            if (this.threadMenuParamsCyclically != null && !goOnReading)
            {
                this.threadMenuParamsCyclically.Abort();
                this.threadMenuParamsCyclically = null;
            }
            else
            {
                _ = Task.Factory.StartNew(() => this.ReadAllMenuParametersCyclicallyTask(goOnReading));
            }

        }

        /// <summary>
        /// Starts the 4 s poll loop only while connected.
        /// </summary>
        private void StartCommunicationPolling()
        {
            if (!this.CommInterface.IsConnected)
            {
                return;
            }

            _ = Task.Factory.StartNew(this.DoPollingCommunicationTask);
        }

        /// <summary>
        /// Runs through the dispatcher so the bound counter changes on the UI thread.
        /// </summary>
        private void UpdateProgress()
        {
            this.ReadWriteProgress++;
        }

        /// <summary>
        /// Each worker task calls this first so its thread uses the culture chosen by
        /// CultureHandler.
        /// </summary>
        private void SetCulture() => CultureHandler.UpdateDefinedCulture();

        /// <summary>
        /// Reads every parameter in list order, each under the comm interface lock. Example:
        /// with 200 parameters, ReadWriteTotal is 200 and ReadWriteProgress climbs from 0 to 200,
        /// while TimeToReadParam ends holding the time of the last parameter only.
        /// </summary>
        private void ReadAllParametersTask(bool readOnlySelected = false)
        {
            this.threadReadAll = Thread.CurrentThread;

            this.SetCulture();

            this.Visibility = Visibility.Visible;
            this.ReadWriteTotal = this.ParameterList.Count;
            this.ReadWriteProgress = 0;
            this.timerParamList.Reset();
            this.timerParamList.Start();

            for (int i = 0; i < this.ParameterList.Count; i++)
            {
                this.timerParam.Reset();
                this.timerParam.Start();

                // The read fills the view model in place; a false result ends the whole run at
                // this index. The lock keeps the cyclic loops off the device meanwhile.
                bool result;
                lock (this.CommInterface)
                {
                    result = this.CommInterface.ReadParameter(this.ParameterList[i]);
                }
                if (!result)
                {
                    this.IsCommunicationWorking = false;
                    this.Visibility = Visibility.Collapsed;
                    Messenger.Default.Send(new LogoutMessage());
                    Messenger.Default.Send(new CommunicatonErrorNotificationMessage
                    {
                        MessageData = string.Format(this.GetStringFromResources("DataCommUnavailable"))
                    });
                    return;
                }

                // Set IsChanged to false because the element must not be marked as changed
                this.ParameterList[i].IsChanged = false;
                this.timerParam.Stop();
                this.TimeToReadParam = this.timerParam.ElapsedMilliseconds;
                // Invoke blocks the worker until the UI thread has run the increment; when
                // Dispatcher is null the increment is skipped.
                Application.Current.Dispatcher?.Invoke(this.UpdateProgress);
            }

            this.timerParamList.Stop();
            // The total time is published only when every parameter has been read.
            this.TimeToReadParamList = this.timerParamList.ElapsedMilliseconds;

            this.IsCommunicationWorking = false;
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each pass takes the lock, rereads every listed parameter, releases the lock, collapses
        /// Visibility and sleeps 500 ms, so one cycle lasts the read time plus 500 ms.
        /// </summary>
        public void ReadAllParametersCyclicallyTask(bool goOnReading)
        {
            this.cancelAllThreads = false;

            this.SetCulture();

            while (goOnReading)
            {
                // Recorded again on each pass so the latest loop thread is the one that can be
                // aborted.
                this.threadCyclically = Thread.CurrentThread;

                // Shared with the menu loop and the single-read methods so only one of them talks
                // to the device at a time.
                lock (this.CommInterface)
                {
                    if (!this.CommInterface.IsConnected || this.cancelAllThreads)
                    {
                        goOnReading = false;
                        // The ended loop leaves no thread to abort. Returning inside the lock
                        // statement still releases the lock.
                        this.threadCyclically = null;
                        return;
                    }

                    for (int i = 0; i < this.ParameterListCyclicReading.Count; i++)
                    {
                        ParameterViewModel item = this.ParameterListCyclicReading[i];

                        bool result = this.CommInterface.ReadParameter(item);
                        if (!result)
                        {
                            Messenger.Default.Send(new LogoutMessage());
                            Messenger.Default.Send(new CommunicatonErrorNotificationMessage
                            {
                                MessageData = string.Format(this.GetStringFromResources("DataCommUnavailable"))
                            });
                            // Ends the loop after the current sleep; break only leaves the for
                            // loop.
                            goOnReading = false;
                            break;
                        }
                    }
                }

                this.Visibility = Visibility.Collapsed;

                Thread.Sleep(TimeSpan.FromMilliseconds(500));
            }

            this.threadCyclically = null;
        }

        /// <summary>
        /// Same structure as the parameter loop, but it rereads only entries whose DynamicInSi is
        /// true and sleeps 3 s between passes.
        /// </summary>
        public void ReadAllMenuParametersCyclicallyTask(bool goOnReading)
        {
            this.cancelAllThreads = false;

            this.SetCulture();

            while (goOnReading)
            {
                this.threadMenuParamsCyclically = Thread.CurrentThread;

                lock (this.CommInterface)
                {
                    if (!this.CommInterface.IsConnected || this.cancelAllThreads)
                    {
                        goOnReading = false;
                        this.threadMenuParamsCyclically = null;
                        return;
                    }

                    for (int i = 0; i < this.MenuParameterListCyclicReading.Count; i++)
                    {
                        IMenuEntryViewModel item = this.MenuParameterListCyclicReading[i];

                        if (item is ButtonViewModel)
                        {
                            // nothing to do because the button doesn't refer to a SI parameter
                            continue;
                        }

                        // Any entry that is neither a ButtonViewModel nor a ParameterViewModel
                        // makes this cast throw InvalidCastException.
                        if (((ParameterViewModel)item).DynamicInSi)
                        {
                            bool result = this.CommInterface.ReadParameter((ParameterViewModel)item);
                            if (!result)
                            {
                                Messenger.Default.Send(new LogoutMessage());
                                Messenger.Default.Send(new CommunicatonErrorNotificationMessage
                                {
                                    MessageData = string.Format(this.GetStringFromResources("DataCommUnavailable"))
                                });
                                goOnReading = false;
                                break;
                            }
                        }
                    }
                }

                this.Visibility = Visibility.Collapsed;
                Thread.Sleep(TimeSpan.FromSeconds(3));
            }

            this.threadMenuParamsCyclically = null;
        }

        /// <summary>
        /// The first check happens 4 s after the start; the loop stops after the first failed poll,
        /// so one failure sends exactly one logout. It does not take the comm interface lock.
        /// </summary>
        private void DoPollingCommunicationTask()
        {
            bool communicationActive = true;
            while (communicationActive)
            {
                Thread.Sleep(4000);
                if (!this.VerifyCommunicationState())
                {
                    Messenger.Default.Send(new LogoutMessage());
                    communicationActive = false;
                }
            }
        }

        /// <summary>
        /// A missing interface is logged and the command dropped; the cyclic commands need a bool in
        /// MessageData, and commands not listed are ignored.
        /// </summary>
        public void WatsonCommand(ParameterMessage paramMsg)
        {
            // Check if the communication interface has already be given from a ConnectMessage
            if (this.CommInterface == null)
            {
                var info = new LoggingMessage(LogLevel.Info, "The communication interface is not already initialized");

                // The log message is sent on the UI thread because this handler can be reached
                // from other threads.
                Application.Current.Dispatcher?.Invoke((Action)(() =>
                    Messenger.Default.Send(info)));
                return;
            }

            switch (paramMsg.Command)
            {
                case WatsonCommands.ReadAllParameter:
                    this.ReadAllParameters();
                    break;
                case WatsonCommands.ReadCyclically:
                    this.ReadCyclically((bool)paramMsg.MessageData);
                    break;
                case WatsonCommands.ReadMenuCyclically:
                    this.ReadMenuCyclically((bool)paramMsg.MessageData);
                    break;
            }

        }

        public void OnChangeParameterList(ViewModelCollection<ParameterViewModel, Parameter> list)
        {
            this.ParameterList = list;
        }

        /// <summary>
        /// MessageData must hold an ObservableCollection&lt;ParameterViewModel&gt;, otherwise the
        /// cast throws.
        /// </summary>
        private void NotifyChangeParameterListCyclicReading(object list)
        {
            this.ParameterListCyclicReading = (ObservableCollection<ParameterViewModel>)((UpdateParamCyclicListMessage)list).MessageData;
        }

        private void NotifyChangeMenuParameterListCyclicReading(object list)
        {
            this.MenuParameterListCyclicReading = (ObservableCollection<IMenuEntryViewModel>)((UpdateMenuParamCyclicListMessage)list).MessageData;
        }

        /// <summary>
        /// Does nothing, and calls no callback, when the link is down. FailCallback receives null
        /// when the parameter already has an error, when the write returns false, or when the write
        /// leaves an error on the parameter. On success IsChanged is cleared, and when
        /// ReadAllAfterWrite is set the full list is reread. The write is not locked against the
        /// cyclic loops.
        /// </summary>
        private void OnWriteSingleParameter(object parameter)
        {
            if (this.CommInterface.IsConnected)
            {
                WriteSingleParameterMessageArguments parameterMessage = (WriteSingleParameterMessageArguments)((WriteSingleParameterMessage)parameter).MessageData;

                if (parameterMessage.Parameter.HasError)
                {
                    ((WriteSingleParameterMessage)parameter).FailCallback.Invoke(null);
                }
                else
                {
                    bool writeResult = this.CommInterface.WriteParameter(parameterMessage.Parameter);

                    if (!writeResult || parameterMessage.Parameter.HasError)
                    {
                        ((WriteSingleParameterMessage)parameter).FailCallback.Invoke(null);
                    }
                    else
                    {
                        // Parameter written with success => IsChanged = false
                        parameterMessage.Parameter.IsChanged = false;
                        if (parameterMessage.ReadAllAfterWrite)
                        {
                            this.ReadAllParameters();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Message form of the single read; MessageData must hold a ParameterViewModel, and nothing
        /// happens while disconnected.
        /// </summary>
        public void ReadSingleParameter(object parameter)
        {
            lock (this.CommInterface)
            {
                // Check if the communication is active before try read the device
                if (this.CommInterface.IsConnected)
                {
                    ParameterViewModel readParameter = (ParameterViewModel)((ReadSingleParameterMessage)parameter).MessageData;

                    bool result = this.CommInterface.ReadParameter(readParameter);
                    if (!result)
                    {
                        Messenger.Default.Send(new LogoutMessage());
                        Messenger.Default.Send(new CommunicatonErrorNotificationMessage
                        {
                            MessageData = string.Format(this.GetStringFromResources("DataCommUnavailable"))
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Direct-call form of the same read, taking the lock in the same way.
        /// </summary>
        public void ReadSingleParameter(ParameterViewModel parameter)
        {
            lock (this.CommInterface)
            {
                // Check if the communication is active before try read the device
                if (this.CommInterface.IsConnected)
                {
                    bool result = this.CommInterface.ReadParameter(parameter);
                    if (!result)
                    {
                        Messenger.Default.Send(new LogoutMessage());
                        Messenger.Default.Send(new CommunicatonErrorNotificationMessage
                        {
                            MessageData = string.Format(this.GetStringFromResources("DataCommUnavailable"))
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Returns the value as text after a successful read; returns null when disconnected or
        /// when the read fails, and only a failed read sends the logout and error notification.
        /// </summary>
        public string ReadParameter(ParameterViewModel parameter)
        {
            lock (this.CommInterface)
            {
                // Check if the communication is active before try read the device
                if (this.CommInterface.IsConnected)
                {
                    bool result = this.CommInterface.ReadParameter(parameter);
                    if (!result)
                    {
                        Messenger.Default.Send(new LogoutMessage());
                        Messenger.Default.Send(new CommunicatonErrorNotificationMessage
                        {
                            MessageData = string.Format(this.GetStringFromResources("DataCommUnavailable"))
                        });
                        return null;
                    }

                    return parameter.Value.ToString();
                }
                return null;
            }
        }

        /// <summary>
        /// The message is stored before the null check; the dictionary returned by ConnectToDevice
        /// is discarded here.
        /// </summary>
        private void OnConnect(object parameter)
        {
            this.connectMessage = (ConnectMessage)parameter;

            if (parameter == null)
            {
                Messenger.Default.Send(new LoggingMessage(LogLevel.Error, "The communication interface is not initialized."));
            }
            else
            {
                this.CommInterface = (ICommInterfaceViewModel)((ConnectMessage)parameter).MessageData;
                if (!this.CommInterface.IsConnected)
                {
                    this.ConnectToDevice();
                }
            }
        }

        /// <summary>
        /// Returns null for a null interface, for an interface that is already connected, and for a
        /// failed connect, so a null result alone does not tell these cases apart.
        /// </summary>
        public Dictionary<string, string> Connect(ICommInterfaceViewModel commInterface)
        {
            if (commInterface == null)
            {
                Messenger.Default.Send(new LoggingMessage(LogLevel.Error, "The communication interface is not initialized."));
                return null;
            }

            this.CommInterface = commInterface;

            if (!this.CommInterface.IsConnected)
            {
                return this.ConnectToDevice();
            }

            return null;
        }

        /// <summary>
        /// Closes only a link that is open; without an interface or with a closed link it does
        /// nothing.
        /// </summary>
        private void OnDisconnect(object parameter = null)
        {
            if (this.CommInterface != null && this.CommInterface.IsConnected)
            {
                this.DisconnectFromDevice();
            }
        }

        /// <summary>
        /// After this, the handlers that check for null first return quietly; the rest expect a new
        /// interface through OnConnect or Connect.
        /// </summary>
        private void OnDeleteCommunication(object parameter)
        {
            this.CommInterface = null;
        }

        /// <summary>
        /// MessageData must be a boxed bool.
        /// </summary>
        private void OnCommunicationStatusMessage(object parameter)
        {
            this.IsCommunicationWorking = (bool)((CommunicationStatusMessage)parameter).MessageData;
        }

        #region Private Methods

        /// <summary>
        /// Resets the culture on the calling thread and builds a new ResourceManager over the
        /// embedded resources on every call, then looks up the key in the current UI culture;
        /// ResourceManager.GetString returns null for a key it cannot find.
        /// </summary>
        private string GetStringFromResources(string resourceKey)
        {
            CultureHandler.UpdateDefinedCulture();

            Assembly assembly = this.GetType().Assembly;
            ResourceManager resourceManager = new("BRALADOR.Properties.Resources", assembly);

            return resourceManager.GetString(resourceKey, System.Threading.Thread.CurrentThread.CurrentUICulture);
        }

        #endregion Private Methods
        #endregion Private Methods
    }
}

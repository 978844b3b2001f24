/*
 * Wraps a device-model Button for the menu tree and exposes its name, visibility, localized label
 * and the parameters it lists. A click runs MouseClickCommand, which calls OnButtonClicked. That
 * method maps the button's Name to one parameter of the first device model, sets the parameter to
 * 0 and sends a WriteSingleParameterMessage that requests a full read after the write. It then has
 * the navigation view model recompute visibility conditions. A failed write reports back through
 * WriteFail, which sets cancelWrite.
 */
using DeviceModel_WS_FDC;
using BRALADOR.Common;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Commands;
using BRALADOR.ViewModels.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;

namespace BRALADOR.ViewModels.Project
{
    public class ButtonViewModel : TreeViewItemViewModelBase<Button>,
                                        IMenuEntryViewModel
    {
        /// <summary>
        /// The two constructors differ only in the parent passed to the base. ParametersToWrite is
        /// filled once from the model, so later changes to button.ParametersToWrite are not
        /// reflected.
        /// </summary>
        public ButtonViewModel(Button button) : base(null, null)
        {
            MouseClickCommand = new ActionCommand(OnButtonClicked, CanCommunicateWithDevice);
            Model = button;
            // A freshly wrapped button starts out as unchanged.
            IsChanged = false;

            ParametersToWrite = new ObservableCollection<ParameterViewModel>();
            foreach (Parameter parameter in button.ParametersToWrite)
            {
                this.ParametersToWrite.Add(new ParameterViewModel(parameter));
            }
        }

        public ButtonViewModel(Button button, ITreeViewItemViewModel parent) : base(parent, null)
        {
            MouseClickCommand = new ActionCommand(OnButtonClicked, CanCommunicateWithDevice);
            Model = button;
            IsChanged = false;

            ParametersToWrite = new ObservableCollection<ParameterViewModel>();
            foreach (Parameter parameter in button.ParametersToWrite)
            {
                this.ParametersToWrite.Add(new ParameterViewModel(parameter));
            }
        }

        [Browsable(false)]
        public ICommand MouseClickCommand { get; set; }
        public string Name
        {
            get { return ((Item)Model).Name; }
            set
            {
                ((Item)Model).Name = value;
                OnPropertyChanged("Name");
            }
        }

        private bool isChanged;
        public bool IsChanged
        {
            get
            {
                return isChanged;
            }
            set
            {
                isChanged = value;
                OnPropertyChanged("IsChanged");
            }
        }

        private bool isRowSelected;
        public bool IsRowSelected
        {
            get
            {
                return isRowSelected;
            }
            set
            {
                isRowSelected = value;
                OnPropertyChanged("IsRowSelected");
            }
        }

        public Visibility Visibility
        {
            get { return Model.Visibility; }
            set { Model.Visibility = value; OnPropertyChanged("Visibility"); }
        }

        /// <summary>
        /// Recomputed on every read and never announced through a property change. It refreshes the
        /// culture first, then picks the text whose LanguageCode matches the UI culture's
        /// two-letter code, for example "en". It returns that text's LongText plus a trailing
        /// space, or an empty string when no text matches.
        /// </summary>
        public string Label
        {
            get
            {
                DeviceModel_WS_FDC.Text label;
                CultureHandler.UpdateDefinedCulture(false);
                label = Model.Labels.Texts.FirstOrDefault(x => x.LanguageCode.Equals(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName));
                return label == null ? "" : label.LongText + " ";
            }
        }

        public ObservableCollection<ParameterViewModel> ParametersToWrite { get; set; }

        /// <summary>
        /// Reset before each send and set to true by WriteFail when the write fails.
        /// </summary>
        private bool cancelWrite;
        private void WriteFail(Object obj)
        {
            cancelWrite = true;
        }

        private void OnButtonClicked(Object data)
        {
            DeviceModelNavigationViewModel viewModelNavigation = ViewModelProvider.GetInstance<DeviceModelNavigationViewModel>();
            // Always uses the first device model held by the navigation view model.
            var model = viewModelNavigation.DeviceModelViewModel[0];
            ParameterViewModel parameter = new ParameterViewModel();
            // Starts as null so that an unrecognized name, or a parameter that cannot be found,
            // ends at the early return below.
            parameter = null;

            if (Name == "SM_BUTTON_ESC_PRESSED")
            {
                var maxMonitorAmbientTemp = model.GetParameterViewModel("SM_BUTTON_ESC_PRESSED");
                if (maxMonitorAmbientTemp != null)
                {
                    parameter = maxMonitorAmbientTemp;
                    parameter.Value = 0;
                }
            }

            // The unselect-all and print buttons both write SM_UNSELECT_ALL_STATUS. Only the ESC
            // button writes a parameter with its own name. The names are distinct, so at most one
            // branch runs.
            if (Name == "SM_BUTTON_UNSELECT_ALL_PRESSED")
            {
                var maxMonitorAmbientTemp = model.GetParameterViewModel("SM_UNSELECT_ALL_STATUS");
                if (maxMonitorAmbientTemp != null)
                {
                    parameter = maxMonitorAmbientTemp;
                    parameter.Value = 0;
                }
            }

            if (Name == "SM_BUTTON_PRINT_PRESSED")
            {
                var maxMonitorAmbientTemp = model.GetParameterViewModel("SM_UNSELECT_ALL_STATUS");
                if (maxMonitorAmbientTemp != null)
                {
                    parameter = maxMonitorAmbientTemp;
                    parameter.Value = 0;
                }
            }

            if (parameter == null)
                return;

            // ReadAllAfterWrite asks for all values to be read again after this one write.
            WriteSingleParameterMessageArguments messageArgs = new WriteSingleParameterMessageArguments()
            {
                ReadAllAfterWrite = true,
                Parameter = parameter
            };

            cancelWrite = false;
            // cancelWrite is cleared just before the send, so its value reflects only this write.
            Messenger.Default.Send(new WriteSingleParameterMessage() { MessageData = messageArgs, FailCallback = WriteFail });

            // Runs after every send, whatever the write reports to WriteFail.
            viewModelNavigation.UpdateVisibilityConditions();
        }

        /// <summary>
        /// Always returns true, so the command never disables the button.
        /// </summary>
        private bool CanCommunicateWithDevice(object parameter)
        {
            return true;
        }
    }
}

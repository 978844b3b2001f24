/*
 * Holds the device model list that the catalog view binds to. The caller supplies the list through
 * Initialize, and the setter raises a change notification so a bound list shows the new
 * collection.
 */
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Project;
using System.Collections.ObjectModel;

namespace BRALADOR.ViewModels
{
    /// <summary>
    /// Contains the view model for the device model catalog (DeviceModelCatalogViewModel).
    /// </summary>
    public class DeviceModelCatalogViewModel : ViewModelBase
    {
        private ObservableCollection<DeviceModelViewModel> deviceModelViewModels;

        public DeviceModelCatalogViewModel()
        {
        }
        /// <summary>
        /// Gets or sets the DeviceModel viewmodels.
        /// </summary>
        public ObservableCollection<DeviceModelViewModel> DeviceModelViewModels
        {
            get
            {
                return deviceModelViewModels;
            }
            set
            {
                deviceModelViewModels = value;
                OnPropertyChanged("DeviceModelViewModels");
            }
        }

        public void Initialize(object param)
        {
            // The parameter must be an ObservableCollection of DeviceModelViewModel, or null; any
            // other type throws InvalidCastException. The same instance is stored, so its owner's
            // later adds and removes show up in the view.
            DeviceModelViewModels = (ObservableCollection<DeviceModelViewModel>)param;
        }
    }
}

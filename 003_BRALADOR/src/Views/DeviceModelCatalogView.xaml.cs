/*
 * Hosts the device model catalog and ties its view model, taken from the control's resources, to
 * the control's lifetime: registered and initialized once, then notified on every load and unload.
 */
using System.Windows;
using System.Windows.Controls;
using BRALADOR.Common;
using BRALADOR.ViewModels;

namespace BRALADOR.Views
{
    /// <summary>
    /// Interaction logic for DeviceModelCatalogView.xaml
    /// </summary>
    public partial class DeviceModelCatalogView : UserControl
    {
        public DeviceModelCatalogView()
        {
            InitializeComponent();
            ViewModelProvider.Register(ViewModel);
            ViewModel.Initialize();

            Loaded += (a, d) =>
            {
                ViewModel.OnLoaded();
            };

            Unloaded += (a, d) =>
            {
                ViewModel.OnUnloaded();
            };
        }

        public DeviceModelCatalogViewModel ViewModel
        {
            // Only valid after InitializeComponent has filled Resources from the XAML.
            get { return (DeviceModelCatalogViewModel)Resources["DeviceModelCatalogViewModel"]; }
        }
    }

}

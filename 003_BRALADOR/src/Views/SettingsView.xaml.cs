/*
 * Hosts the settings screen and ties its view model, kept in the control's resources, to the
 * control's lifetime.
 */
using System.Windows;
using System.Windows.Controls;
using BRALADOR.Common;
using BRALADOR.ViewModels;

namespace BRALADOR.Views;

/// <summary>
/// Interaction logic for SettingsView.xaml
/// </summary>
public partial class SettingsView : UserControl
{
    public SettingsView()
    {
        InitializeComponent();
        // Must come after InitializeComponent, which fills Resources from the XAML.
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

    public SettingsViewModel ViewModel => (SettingsViewModel)Resources["SettingsViewModel"];
}

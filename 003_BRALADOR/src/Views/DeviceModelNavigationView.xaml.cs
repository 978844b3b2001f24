/*
 * Shows the device model's parameter grid with a data context from the view-model provider; each
 * current-cell change clears the grid's selection and flags the current row's item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRALADOR.Common.Messaging;
using BRALADOR.ViewModels;
using BRALADOR.ViewModels.Project;

namespace BRALADOR.Views;

public partial class DeviceModelNavigationView : UserControl
{

    public DeviceModelNavigationView()
    {
        InitializeComponent();
        DataContext = Common.ViewModelProvider.GetInstance<DeviceModelNavigationViewModel>();
    }

    public DeviceModelNavigationViewModel ViewModel => (DeviceModelNavigationViewModel)Resources["DeviceModelNavigationViewModel"];

    private void MenuTree_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) =>
        ((DeviceModelNavigationViewModel)DataContext).SelectedItem = e.NewValue;

    private void ParameterDataGrid_OnCurrentCellChanged(object? sender, EventArgs e)
    {
        try
        {
            // Invoke is synchronous, so clearing finishes before the row is flagged; without a
            // dispatcher it is skipped.
            System.Windows.Application.Current.Dispatcher?.Invoke(() =>
            {
                var dataGrid = (DataGrid?)sender;
                dataGrid?.UnselectAll();
            });
            
            var item = ((DataGrid?)sender)?.CurrentItem;            
            // A non-ParameterViewModel item throws an invalid cast, which is logged below.
            if (item != null) ((ParameterViewModel)item).IsRowSelected = true;
        }
        catch (Exception exception)
        {
            System.Windows.Application.Current.Dispatcher?.Invoke(() => 
                Messenger.Default.Send(new LoggingMessage(exception)));
        }   
    }
}

/*
 * Shows the device model's parameter grid with a data context from the view-model provider; each
 * current-cell change clears the grid's selection and flags the current row's item. Typed text and
 * a chosen option reach a parameter's Value only on Return; a diagnostic table column is written
 * when the user changes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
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

    private void ParameterDataGrid_OnKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (!(bool)e.NewValue)
            ((DeviceModelNavigationViewModel)DataContext).LostFocusCommand.Execute(null);
    }

    private void ValueEditor_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
            ((FrameworkElement)sender).GetBindingExpression(sender is ComboBox ? Selector.SelectedValueProperty : TextBox.TextProperty)?.UpdateSource();
    }

    private void EnumValue_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (((ComboBox)sender).DataContext is ParameterViewModel parameter)
            parameter.SelectedValueChangedCommand.Execute(((ComboBox)sender).SelectedItem);
    }

    private void TableColumn_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        var column = (ComboBox)sender;
        if (column.IsKeyboardFocusWithin && column.DataContext is TableEntryViewModel entry)
            entry.SelectedItemChangedCommand.Execute(column.Tag);
    }
}

/*
 * Code-behind for the report creation screen; only loads its XAML.
 */
using System.Windows.Controls;

namespace BRALADOR.Views;

public partial class CreateReportView : UserControl
{
    public CreateReportView()
    {
        InitializeComponent();
    }
}

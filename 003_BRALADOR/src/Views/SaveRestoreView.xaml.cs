/*
 * Code-behind for the save and restore screen; only loads its XAML.
 */
using System.Windows.Controls;

namespace BRALADOR.Views;

public partial class SaveRestoreView : UserControl
{

    public SaveRestoreView()
    {
        InitializeComponent();
    }
}

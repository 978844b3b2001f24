/*
 * Code-behind for the manual connection screen; it does nothing beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace BRALADOR.Views
{
    /// <summary>
    /// Interaction logic for ManualConnectionView.xaml
    /// </summary>
    public partial class ManualConnectionView : UserControl
    {
        public ManualConnectionView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the device identification status display; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace BRALADOR.Views
{
    /// <summary>
    /// Interaction logic for DeviceIdentificationStatusView.xaml
    /// </summary>
    public partial class DeviceIdentificationStatusView : UserControl
    {
        public DeviceIdentificationStatusView()
        {
            InitializeComponent();
        }
    }
}

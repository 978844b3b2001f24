using System.Windows;
using Microsoft.Win32;

namespace BRALADOR.ViewModels.Helpers
{
    public static class ModalFileDialog 
    {
        public static bool? Show(FileDialog fileDialog)
        {
            bool? result = false;

            // the real dialoghost window just sits there doing nothing; it's just a host.
            Window DialogHost = new Window
            {
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = WindowStyle.None,
                Topmost = true,
                Visibility = Visibility.Hidden,
                Content = fileDialog
            };

            // once the host is loaded, show a file dialog, then close the host
            DialogHost.Loaded += (s, se) =>
            {
                result = fileDialog.ShowDialog();
                DialogHost.Close();
            };

            // this blocks!
            DialogHost.ShowDialog();

            // the dialog has been closed
            return result;
        }
    }
}

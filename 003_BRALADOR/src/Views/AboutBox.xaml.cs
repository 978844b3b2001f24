/*
 * Hosts the program information panel, registering and initializing the view model from its
 * resources, then forwarding each load and unload to it.
 */
using System.Windows;
using System.Windows.Controls;
using BRALADOR.Common;
using BRALADOR.ViewModels;

namespace BRALADOR.Views
{
    /// <summary>
    /// Interaction logic for AboutBox.xaml
    /// </summary>
    public partial class AboutBox : UserControl
    {
        public AboutBox()
        {
            InitializeComponent();
            ViewModelProvider.Register(ViewModel);
            ViewModel.Initialize();

            // Loaded and Unloaded can fire repeatedly as the control enters and leaves the visual
            // tree.
            Loaded += (a, d) =>
            {
                ViewModel.OnLoaded();
            };

            Unloaded += (a, d) =>
            {
                ViewModel.OnUnloaded();
            };
        }

        public AboutBoxViewModel ViewModel
        {
            get { return (AboutBoxViewModel)Resources["AboutBoxViewModel"]; }
        }
    }
}

/*
 * Builds the main window. The view model declared in the window resources becomes the data
 * context, is registered with ViewModelProvider, and receives the project name. The title text and
 * accent brush come from AssemblyConfig.
 */
using System.Windows;
using CustomerResources;
using BRALADOR.ViewModels;
using BRALADOR.Common;
using MaterialDesignThemes.Wpf;
using System.Windows.Controls;
using System.Windows.Media;

namespace BRALADOR.Views
{
	/// <summary>
	/// MainWindowView.xaml 的交互逻辑
	/// </summary>
	public partial class MainWindowView : Window
	{
		protected MainWindowViewModel ViewModel {
			get => (MainWindowViewModel)Resources["ViewModel"];
		}

		public MainWindowView(string project = null)
		{
			// This must run first, because the ViewModel resource only exists after it.
			InitializeComponent();
			DataContext = ViewModel;
			ViewModelProvider.Register(ViewModel);
			ViewModel.Initialize(project);
			Loaded += (a, d) => { ViewModel.OnLoaded(); };
			Unloaded += (a, d) => { ViewModel.OnUnloaded(); };
			ToolName.Text = AssemblyConfig.GetToolTitle();
			// The configured background string must parse as a colour, or the converter throws.
			SolidColorBrush color = (SolidColorBrush)new BrushConverter().ConvertFromString(AssemblyConfig.GetBackground());
			DrawerHost1.LeftDrawerBackground = color;
			StatusBar1.Background = color;
			StatusBar2.Background = color;
		}
	}
}

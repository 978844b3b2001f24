/*
 * Code-behind for the empty log output control. Its data context is fetched from ViewModelProvider
 * instead of being built here.
 */
using System.Windows.Controls;
using BRALADOR.Common;
using BRALADOR.ViewModels;

namespace BRALADOR.Views
{
	/// <summary>
	/// LogOutputView.xaml 的交互逻辑
	/// </summary>
	public partial class LogOutputView : UserControl
	{
		public LogOutputView()
		{
			InitializeComponent();
			DataContext = ViewModelProvider.GetInstance<LogOutputViewModel>();
		}
	}
}

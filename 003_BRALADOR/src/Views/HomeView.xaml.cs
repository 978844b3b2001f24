/*
 * Code-behind for the home page control, which only loads its empty XAML grid.
 */
using System.Windows.Controls;

namespace BRALADOR.Views
{
	/// <summary>
	/// HomeView.xaml 的交互逻辑
	/// </summary>
	public partial class HomeView : UserControl
	{
		public HomeView()
		{
			InitializeComponent();
		}
	}
}

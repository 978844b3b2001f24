/*
 * Code-behind for the animation block control, which only loads an empty grid.
 */
using System.Windows.Controls;

namespace BRALADOR.Views.Animations
{
    /// <summary>
    /// Block.xaml 的交互逻辑
    /// </summary>
    public partial class Block : UserControl
    {
		public Block()
        {
            InitializeComponent();
		}
	}
}

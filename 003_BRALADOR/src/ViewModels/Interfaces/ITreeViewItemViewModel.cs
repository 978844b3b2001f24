/*
 * Describes a node of a view model tree: a parent link, an observable list of child nodes, and
 * expanded, selected, edited and visible flags.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BRALADOR.ViewModels.Interfaces
{
    public interface ITreeViewItemViewModel : IViewModel, INotifyPropertyChanged
    {
        ITreeViewItemViewModel Parent { get; }
        ObservableCollection<ITreeViewItemViewModel> Children { get; }

        bool IsExpanded { get; set; }
        bool IsSelected { get; set; }
        bool IsEdited { get; set; }
        bool IsVisible { get; set; }
    }
}

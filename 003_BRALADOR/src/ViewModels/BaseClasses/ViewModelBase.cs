/*
 * Bases of the view models: change notification, the untyped and typed model, the load hooks that
 * the views call, and the shared dialog flag; a tree node adds parent, children and its flags;
 * ViewModelCollection keeps one view model per model of a list.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using BRALADOR.ViewModels.Interfaces;

namespace BRALADOR.ViewModels.BaseClasses
{
    public abstract class ViewModelBase : IViewModel
    {
        private bool isDialogOpen;

        public event PropertyChangedEventHandler PropertyChanged;

        public object Model { get; set; }

        /// <summary>
        /// Set while the shared dialog of the main window shows this view model's message.
        /// </summary>
        public bool IsDialogOpen
        {
            get => isDialogOpen;
            set
            {
                isDialogOpen = value;
                OnPropertyChanged(nameof(IsDialogOpen));
            }
        }

        public virtual void Initialize()
        {
        }

        public virtual void OnLoaded()
        {
        }

        public virtual void OnUnloaded()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public abstract class ViewModelBase<T> : ViewModelBase, IViewModel<T> where T : class
    {
        public new T Model
        {
            get => (T)base.Model;
            set => base.Model = value;
        }

        public bool IsViewModelOf(T model) => ReferenceEquals(Model, model);
    }

    public abstract class TreeViewItemViewModelBase<T> : ViewModelBase<T>, ITreeViewItemViewModel where T : class
    {
        private bool isExpanded;
        private bool isSelected;
        private bool isEdited;
        private bool isVisible = true;

        protected TreeViewItemViewModelBase(ITreeViewItemViewModel parent, T model = null)
        {
            Parent = parent;
            Model = model;
        }

        public ITreeViewItemViewModel Parent { get; }

        public ObservableCollection<ITreeViewItemViewModel> Children { get; } = new ObservableCollection<ITreeViewItemViewModel>();

        public bool IsExpanded
        {
            get => isExpanded;
            set { isExpanded = value; OnPropertyChanged(nameof(IsExpanded)); }
        }

        public bool IsSelected
        {
            get => isSelected;
            set { isSelected = value; OnPropertyChanged(nameof(IsSelected)); }
        }

        public bool IsEdited
        {
            get => isEdited;
            set { isEdited = value; OnPropertyChanged(nameof(IsEdited)); }
        }

        public bool IsVisible
        {
            get => isVisible;
            set { isVisible = value; OnPropertyChanged(nameof(IsVisible)); }
        }
    }

    /// <summary>
    /// The view models of a list of models, in the models' order.
    /// </summary>
    public class ViewModelCollection<TViewModel, TModel> : ObservableCollection<TViewModel>
    {
    }
}

/*
 * A menu tree entry for a table: a name, a label and an observable list of entries. Name and Label
 * keep their values in their own fields, not in a model, and their setters raise change
 * notifications for bound views.
 */
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Interfaces;
using System.Collections.ObjectModel;
using DeviceModel_WS_FDC;

namespace BRALADOR.ViewModels.Project
{
    public class TableViewModel : TreeViewItemViewModelBase<Menu>,
                                    IMenuEntryViewModel
    {
        public TableViewModel() : base(null, null)
        {
            TableEntries = new ObservableCollection<TableEntryViewModel>();
        }

        private string name;
        public string Name { get => name; set { name = value; OnPropertyChanged("Name"); } } 

        /// <summary>
        /// Assigning this public field directly skips the Label notification.
        /// </summary>
        public string label;
        public string Label { get => label; set { label = value; OnPropertyChanged("Label"); } }
        /// <summary>
        /// Starts empty in the constructor; replacing the whole collection raises no notification.
        /// </summary>
        public ObservableCollection<TableEntryViewModel> TableEntries { get; set; }  
    }
}

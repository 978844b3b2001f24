/*
 * The root of a device session's tree. It wraps the device model: one ParameterViewModel per
 * parameter, shared by every menu that shows it, and the root menus as children. It finds
 * parameters by UniqueName, keeps the parameters that give other parameters their units, and holds
 * the identity of the device (name, releases, tag). Reads and writes go through the messenger to
 * the communication.
 */
using System.Collections.Generic;
using System.Linq;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Interfaces;
using DeviceModel_WS_FDC;

namespace BRALADOR.ViewModels.Project
{
    public partial class DeviceModelViewModel : TreeViewItemViewModelBase<DeviceModel>
    {
        private readonly List<ParameterViewModel> parameterSet;
        private string enpDeviceTagRoot;
        private string deviceRevisionRoot;
        private string deviceRevision;

        public DeviceModelViewModel(DeviceModel deviceModel, ITreeViewItemViewModel parent) : base(parent, deviceModel)
        {
            parameterSet = deviceModel.Parameters.Select(parameter => new ParameterViewModel(parameter)).ToList();
            foreach (var menu in deviceModel.Menus)
                Children.Add(new MenuViewModel(menu, this, parameterSet));
            MenuViewModels = Children.OfType<MenuViewModel>().SelectMany(WithSubmenus).ToList();

            // The container state and every parameter named as a unit or unit selector.
            var unitSources = new HashSet<string> { "WR_ContainerState" };
            foreach (var parameter in deviceModel.Parameters)
            {
                unitSources.Add(parameter.UnitParameterName);
                unitSources.Add(parameter.Unit?.SelectorParameter);
                if (parameter.Unit != null)
                    foreach (var entry in parameter.Unit.SelectionItems.Where(entry => entry.Type != "Label"))
                        unitSources.Add(entry.Value);
            }
            UnitParameters = parameterSet.Where(parameter => unitSources.Contains(parameter.UniqueName)).ToList();
        }

        /// <summary>
        /// Every menu of the device, at all levels, parents before their submenus.
        /// </summary>
        public List<MenuViewModel> MenuViewModels { get; }

        /// <summary>
        /// The parameters that other parameters take their units from.
        /// </summary>
        public List<ParameterViewModel> UnitParameters { get; }

        public string DeviceInternalName
        {
            get => Model.DeviceInternalName;
            set
            {
                Model.DeviceInternalName = value;
                OnPropertyChanged(nameof(DeviceInternalName));
            }
        }

        public byte DeviceMainReleaseVersion => Model.DeviceMainReleaseVersion;
        public byte DeviceMajorReleaseVersion => Model.DeviceMajorReleaseVersion;
        public ushort ModuleId => Model.ModuleId;
        public bool IsHmi20 => Model.IsHmi20;
        public string Communication => Model.Communication;
        public string ServiceInterface => Model.ServiceInterface;
        public string GeniXMLDate => Model.GeniXMLDate;
        public string GeniXMLBuildNumber => Model.GeniXMLBuildNumber;

        /// <summary>
        /// The device's tag, as read from the device when it was identified.
        /// </summary>
        public string EnpDeviceTagRoot
        {
            get => enpDeviceTagRoot;
            set
            {
                enpDeviceTagRoot = value;
                OnPropertyChanged(nameof(EnpDeviceTagRoot));
            }
        }

        public string DeviceRevisionRoot
        {
            get => deviceRevisionRoot;
            set
            {
                deviceRevisionRoot = value;
                OnPropertyChanged(nameof(DeviceRevisionRoot));
            }
        }

        public string DeviceRevision
        {
            get => deviceRevision;
            set
            {
                deviceRevision = value;
                OnPropertyChanged(nameof(DeviceRevision));
            }
        }

        /// <summary>
        /// The parameter with this UniqueName, or null.
        /// </summary>
        public ParameterViewModel GetParameterViewModel(string uniqueName) =>
            parameterSet.Find(parameter => parameter.UniqueName == uniqueName);

        /// <summary>
        /// Reads the unit parameters from the device again.
        /// </summary>
        public void UpdateUnitParameters()
        {
            foreach (var parameter in UnitParameters)
                Messenger.Default.Send(new ReadSingleParameterMessage { MessageData = parameter });
        }

        private static IEnumerable<MenuViewModel> WithSubmenus(MenuViewModel menu) =>
            new[] { menu }.Concat(menu.Children.OfType<MenuViewModel>().SelectMany(WithSubmenus));
    }
}

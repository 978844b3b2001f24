/*
 * Describes a link configuration view model with a read-only type, supported modem names and a
 * nested configuration of the same interface; it is cloneable.
 */
using System.Collections.Generic;

using BRALADOR.ViewModels.Interfaces;

namespace BRALADOR.ViewModels.CommInterfaces
{
    public interface IConfigurationViewModel : IViewModel, System.ComponentModel.INotifyPropertyChanged, System.ICloneable
    {
        string Type { get; }
        List<string> SupportedModemNames { get; }

        IConfigurationViewModel Configuration { get; set; }
    }
}

/*
 * Describes a communication interface node in the project tree. It holds name, type, id, location
 * and configuration, connection and name-validity state, and the last log message. It also offers
 * connect and disconnect, a connect command, polling, and single parameter read and write that
 * return bool results.
 */
using System.Collections.Generic;
using System.Windows.Input;

using BRALADOR.ViewModels.Interfaces;
using BRALADOR.ViewModels.Project;

namespace BRALADOR.ViewModels.CommInterfaces
{
    public interface ICommInterfaceViewModel : ITreeViewItemViewModel, System.ComponentModel.INotifyPropertyChanged, System.ICloneable
    {
        string Name { get; set; }
        string Type { get; set; }
        string Uid { get; set; }
        string Location { get; set; }
        IConfigurationViewModel Configuration { get; set; }
        bool IsConnected { get; set; }
        bool IsValidName { get; set; }
        LoggingMessage LastLogMessage { get; set; }

        /// <summary>
        /// There are two connect paths: OpenConnection returns a string-to-string map, while
        /// TryOpenConnection returns only a bool.
        /// </summary>
        Dictionary<string, string> OpenConnection();
        bool TryOpenConnection();
        void CloseConnection();
        bool Poll();
        bool ReadParameter(ParameterViewModel parameter);
        bool WriteParameter(ParameterViewModel parameter);

        ICommand ConnectDisconnectToDeviceCommand { get; }
    }
}

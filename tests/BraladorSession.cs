/*
 * Drives a BRALADOR device session over a CDI serial client without its UI. It answers the read
 * and write parameter messages sent on Messenger.Default, and it loads the device models embedded
 * in BRALADOR's assembly and opens one as a DeviceModelViewModel. The constructor selects the
 * device, opens the client and registers both handlers; Dispose removes the handlers first and
 * then closes the client. Tests create a CdiSession before opening the model, so the model's sends
 * find a handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.ViewModels.Helpers;
using BRALADOR.ViewModels.Project;
using Jalvirio.Watson.CommInterfaces.Cdi;
using Jalvirio.Watson.TestObjects;

namespace Tests
{
    /// <summary>
    /// Answers a device session's read and write messages over the CDI stand-in, the way
    /// CommunicationViewModel does through CDICommInterfaceViewModel (both need WPF, which Mono lacks):
    /// the client reads and writes at the parameter's address, CdiConvert turns the bytes of the
    /// parameter's type into values.
    /// </summary>
    internal sealed class CdiSession : IDisposable
    {
        /// <summary>
        /// Public so tests can read and write addresses directly, without going through messages.
        /// </summary>
        public readonly CdiSerialClient Client;
        /// <summary>
        /// UniqueName of each parameter written without error, in write order. Refused writes are
        /// not recorded.
        /// </summary>
        public readonly List<string> Writes = new List<string>();

        public CdiSession(string device)
        {
            // The device is chosen before the client exists, because the client is created right
            // after with a fixed port and baud rate.
            CdiDevice.Use(device);
            Client = new CdiSerialClient(3, 38400);
            Client.OpenConnection();
            // MessageData must be a ParameterViewModel; any other type throws
            // InvalidCastException.
            Messenger.Default.Register<ReadSingleParameterMessage>(this, message => Read((ParameterViewModel)message.MessageData));
            Messenger.Default.Register<WriteSingleParameterMessage>(this, Write);
        }

        /// <summary>
        /// The parameter's type is mapped to the CDI type. The bytes at its block, parameter, array
        /// index and instance are read, and the converted value is stored as Value.
        /// </summary>
        public void Read(ParameterViewModel parameter) =>
            parameter.Value = CdiConvert.ToType(WatsonConverter.ConvertToWatsonParameterType(parameter.Type),
                Client.ReadParameter(parameter.BlockIndex, parameter.ParameterIndex, parameter.ArrayIndex, parameter.Instance));

        /// <summary>
        /// A CdiInterfaceException is reported through the message's FailCallback instead of being
        /// thrown. Any other exception still propagates to the sender.
        /// </summary>
        private void Write(WriteSingleParameterMessage message)
        {
            var parameter = ((WriteSingleParameterMessageArguments)message.MessageData).Parameter;
            try
            {
                Client.WriteParameter(parameter.BlockIndex, parameter.ParameterIndex, parameter.ArrayIndex, parameter.Instance,
                    CdiConvert.GetBytes(WatsonConverter.ConvertToWatsonParameterType(parameter.Type), parameter.Value));
                Writes.Add(parameter.UniqueName);
            }
            catch (CdiInterfaceException)
            {
                message.FailCallback(null);
            }
        }

        public void Dispose()
        {
            // Handlers are removed before the client closes, so no message reaches a closed
            // connection.
            Messenger.Default.Unregister(this);
            Client.CloseConnection();
        }

        /// <summary>The device models embedded in BRALADOR.exe, read as MainWindowViewModel reads them.</summary>
        public static Dictionary<string, DeviceModel_WS_FDC.DeviceModel> EmbeddedModels()
        {
            var assembly = typeof(DeviceModelViewModel).Assembly;
            var models = new Dictionary<string, DeviceModel_WS_FDC.DeviceModel>();
            // Only resources whose names end in ".xml" are read as device models.
            foreach (var name in assembly.GetManifestResourceNames().Where(name => name.EndsWith(".xml")))
                using (var reader = XmlReader.Create(assembly.GetManifestResourceStream(name)))
                {
                    // Skips to the first DeviceModel element, so any surrounding elements are
                    // ignored.
                    reader.ReadToFollowing("DeviceModel");
                    var model = BRALADOR.Common.XmlSerializer.Deserialize<DeviceModel_WS_FDC.DeviceModel>(reader);
                    // Models are keyed by DeviceInternalName; a duplicate name makes Add throw
                    // ArgumentException.
                    models.Add(model.DeviceInternalName, model);
                }
            return models;
        }

        public static DeviceModelViewModel Open(string device)
        {
            // The culture is reset with true first; the culture test below shows this gives en-US.
            BRALADOR.Common.CultureHandler.UpdateDefinedCulture(true);
            // An unknown device name throws KeyNotFoundException from the dictionary lookup.
            return new DeviceModelViewModel(EmbeddedModels()[device], null);
        }
    }
}

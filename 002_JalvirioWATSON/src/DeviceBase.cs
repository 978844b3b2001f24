using Jalvirio.Logging;
using System;
using System.Collections.ObjectModel;
using Jalvirio.WATSON.Validation;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Root of the device hierarchy. Deriving from ContextBoundObject lets the runtime intercept
    /// calls on instances through contexts.
    /// </summary>
    public abstract class DeviceBase : ContextBoundObject, IDevice
    {
        /// <summary>
        /// One logger is shared by every device instance and is resolved once, when the type is
        /// first initialized.
        /// </summary>
        protected static readonly ILogger Logger = Factory.GetInstance<ILogger>();

        protected DeviceBase(string id)
        {
            Id = id;
        }

        /// <summary>
        /// Set only in the constructor, which applies no validation to the id.
        /// </summary>
        public string Id { get; }
        /// <summary>
        /// List of Ports (Connectors) IIFC Connectors
        /// This list contains all ports of a LabMeter to which the DUT can be connected.
        /// </summary>
        public ReadOnlyCollection<IPort> Ports { get; protected set; }
    }
}

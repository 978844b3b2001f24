using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Base for switches and multiplexers. Ports start empty, and Modules stays null until
    /// RegisterModules is called.
    /// </summary>
    public abstract class SwitchBase : LabMeterBase, ISwitch
    {
        /// <summary>
        /// List of channel module, which are contained in the relay switch object.
        ///  and all the cards of a switch or multiplexer device.
        /// <example> For example, an Agilent-34980A switch lineup can be used where 7 different cards are available
        /// (34901A, 34907A, 34908A, 34924A, 34931A, 34933A and 34937A).
        /// </example>
        /// </summary>
        public ReadOnlyCollection<IModule> Modules { get; private set; }

        public void RegisterModules(List<IModule> modules)
        {
            // The read-only wrapper is a view over the caller's list, so later changes to that
            // list show through Modules. A null argument throws.
            Modules = modules.AsReadOnly();
        }

        public abstract bool ConnectPorts(IPort portA, IPort portB);

        public abstract bool ConnectPorts(IPort portA, IPort portB, byte index, byte count = 1);

        public abstract bool ConnectPorts(IPort portA, byte indexA, IPort portB, byte indexB, byte count = 1);

        public abstract bool DisconnectPorts(IPort portA, IPort portB);

        public abstract bool DisconnectPorts(IPort portA, IPort portB, byte index, byte count = 1);

        public abstract bool DisconnectPorts(IPort portA, byte indexA, IPort portB, byte indexB, byte count = 1);

        public abstract void DisconnectAllChannelsOnModule(IModule module);

        public abstract void DisconnectAllChannels();

        protected SwitchBase(string id) : base(id)
        {
            // Starts with an empty, non-null list so that the port lookups below work before any
            // ports are assigned.
            Ports = new List<IPort>().AsReadOnly();
        }

        public IPort GetPort(SwitchPortTypes type)
        {
            // Port types are matched by their byte value across two different enums, so both enums
            // must use the same numbering. Returns null when nothing matches.
            return Ports.ToList().Find(x => (byte)x.Type == (byte)type);
        }

        public List<IPort> GetPorts(SwitchPortTypes type)
        {
            // Returns a new list, empty when no port matches; changing it does not affect Ports.
            return Ports.ToList().FindAll(x => (byte)x.Type == (byte)type);
        }

    }
}

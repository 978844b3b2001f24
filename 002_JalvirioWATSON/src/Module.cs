using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// A switch module in one slot, holding its matrices; keeps which channel pairs are connected.
    /// The switches create it through the Factory with (slot, matrices).
    /// </summary>
    public class Module : IModule
    {
        private readonly HashSet<Tuple<ushort, ushort>> connections = new HashSet<Tuple<ushort, ushort>>();

        public Module(byte slot, List<IMatrix> matrices)
        {
            Slot = slot;
            Matrices = matrices.AsReadOnly();
        }

        public ReadOnlyCollection<IMatrix> Matrices { get; }

        public byte Slot { get; }

        /// <summary>
        /// Connects channel a with channel b; false when they were connected already.
        /// </summary>
        public bool ConnectChannels(ushort channelA, ushort channelB)
        {
            return connections.Add(Pair(channelA, channelB));
        }

        /// <summary>
        /// Disconnects channel a from channel b; false when they were not connected.
        /// </summary>
        public bool DisconnectChannels(ushort channelA, ushort channelB)
        {
            return connections.Remove(Pair(channelA, channelB));
        }

        private static Tuple<ushort, ushort> Pair(ushort a, ushort b) => a < b ? Tuple.Create(a, b) : Tuple.Create(b, a);
    }
}

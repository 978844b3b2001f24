using System.Collections.Generic;
using Jalvirio.Logging;
using Jalvirio.WATSON;

namespace Jalvirio.Watson.CommInterfaces.IOLink
{
    /// <summary>
    /// The public side of an IO-Link master, after IIOLinkInterface: open and close, ISDU read and
    /// write, process data and its validity, events, the fallback command and the direct parameter
    /// page. The transport is left to the Do* members of a derived master.
    /// </summary>
    public abstract class IOLinkMasterBase
    {
        /// <summary>
        /// A null logger is replaced by a NullLogger, so the master can always log.
        /// </summary>
        protected IOLinkMasterBase(ILogger logger = null)
        {
            Logger = logger ?? new NullLogger();
        }

        protected ILogger Logger { get; }

        /// <summary>
        /// The result of the last ISDU read or write (the device's error code), Ok before the first.
        /// </summary>
        public IOLinkErrorCode ResponseCode { get; protected set; }

        public abstract bool IsConnectionOpen { get; }

        public void OpenConnection() => DoOpenConnection();

        public void CloseConnection() => DoCloseConnection();

        public byte[] Read(ushort index, byte subindex = 0) => DoRead(new IOLinkParameterAddress(index, subindex));

        public void Write(ushort index, byte subindex, byte[] data) => DoWrite(new IOLinkParameterAddress(index, subindex), data);

        /// <summary>
        /// ISDU index 0 holds the direct parameter page 1.
        /// </summary>
        public DirectParameterPage1 ReadDirectParameterPage1() => new DirectParameterPage1(Read(0));

        public byte[] ReadProcessData() => DoReadProcessData();

        public bool IsProcessDataValid() => DoIsProcessDataValid();

        public bool IsEventPending() => DoIsEventPending();

        public List<IOLinkEvent> ReadEvents() => DoReadEvents();

        public void WriteFallbackCommand() => DoWriteFallbackCommand();

        /// <summary>
        /// Throws IOLinkInterfaceException for any code but Ok, with the code's incident and definition.
        /// </summary>
        protected void CheckErrorCode(IOLinkErrorCode code)
        {
            if (code == IOLinkErrorCode.Ok) return;
            var message = $"IO-Link Error: {code} (0x{(ushort)code:X4}) -> {code.GetDescription()}";
            Logger.Warn(message);
            throw new IOLinkInterfaceException(message);
        }

        protected abstract void DoWriteFallbackCommand();
        protected abstract void DoOpenConnection();
        protected abstract void DoCloseConnection();
        protected abstract byte[] DoRead(IOLinkParameterAddress address);
        protected abstract void DoWrite(IOLinkParameterAddress address, byte[] data);
        protected abstract byte[] DoReadProcessData();
        protected abstract bool DoIsProcessDataValid();
        protected abstract bool DoIsEventPending();
        protected abstract List<IOLinkEvent> DoReadEvents();
    }
}

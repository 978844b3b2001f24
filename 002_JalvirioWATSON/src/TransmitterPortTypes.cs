namespace Jalvirio.WATSON
{
	/// <summary>
	/// Enumerates the various port types. (mostly a subset of physical ports, only those that should be used by the transmitter)
	/// </summary>
    public enum TransmitterPortTypes : byte
    {
        /// <summary>
        /// Casting a value to PortType gives the physical port with the same number, for example
        /// Rtd2Wire and 14.
        /// </summary>
        Rtd2Wire = PortType.Rtd2Wire,
        Rtd3Wire = PortType.Rtd3Wire,
        Rtd4Wire = PortType.Rtd4Wire,
        RtdSense1 = PortType.RtdSense1,
        RtdSense2 = PortType.RtdSense2,
        RtdSource1 = PortType.RtdSource1,
        RtdSource2 = PortType.RtdSource2,
        /// <summary>
        /// Only the ports the transmitter drives are listed here, so numbers such as 0 and 1 are
        /// absent.
        /// </summary>
        TC2Wire = PortType.TC2Wire,
        Capacity2Wire = PortType.Capacity2Wire,
        CdiSupply = PortType.CdiSupply,
        CdiRxTx = PortType.CdiRxTx,
        IOLinkPin2 = PortType.IOLinkPin2,
        IOLinkPin4 = PortType.IOLinkPin4,
        IOLinkVcc = PortType.IOLinkVcc,
        IOLinkGnd = PortType.IOLinkGnd,        
        /// <summary>
        /// SupplyVoltage keeps the value 2, as in PortType.
        /// </summary>
        SupplyVoltage = PortType.SupplyVoltage,
    }
}

namespace Jalvirio.WATSON
{
	/// <summary>
	/// Enumerates the various port types. 
    /// First part is same as the Segment Types in transmitter.
    /// Second part is used by other devices.
	/// </summary>
	public enum PortType : byte
	{
        /// <summary>
        /// Values up to 16 match the transmitter segment types, and the values after them belong to
        /// bench devices. All port enums take their values from here, so existing numbers must not
        /// change.
        /// </summary>
        VoltageOut = 0,
		CurrentOut = 1,
        SupplyVoltage = 2,
        SupplyAndCommunication = 3,
        Supply = 4,
        Communication = 5,
        CdiRxTx = 6,
        CdiVcc = 7,
        CdiGnd = 8,
        CdiSupply = 9,
        IOLinkVcc = 10,
        IOLinkGnd = 11,
        IOLinkPin2 = 12,
        IOLinkPin4 = 13,
        /// <summary>
        /// The numbers are written out so that the wire format does not depend on member order.
        /// </summary>
        Rtd2Wire = 14, // same as segment type 
        Rtd3Wire = 15,
        Rtd4Wire = 16,
        RtdSense1 = 17,
        RtdSense2 = 18,
        RtdSource1 = 19,
        RtdSource2 = 20,
        TC2Wire = 21,
        VoltageSense = 22,
        Capacity2Wire = 23,
        Rtd4WireDekade = 24,
        Voltmeter = 25,
        Ammeter = 26,
        AmpmeterIn = 27,
        AmpmeterOut = 28,
        AnalogBus = 29,
        Connect = 30,
        // Other names of the ports above, used by the default instruments.
        OutputPowers = VoltageOut,
        ExternalSense = VoltageSense,
        RtdSourceHigh = RtdSource1,
        RtdSourceLow = RtdSource2,
        RtdSenseHigh = RtdSense1,
        RtdSenseLow = RtdSense2
	}
}

/*
 * Checks the public behaviour of the WATSON library through xUnit facts. The facts cover factory
 * lookup, inert default instruments, unit prefixes and conversions, and connection opening with
 * its logging aspect. They also cover polling, key-value configurations, IO-Link and HART
 * decoders, and mapping text to typed values. Each fact builds its own objects; the polling and
 * conditional-value facts rely on PolledDevice and PolledParameter. One fact swaps the
 * process-wide Console.Out and must restore it afterwards, because other tests write to the same
 * console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalvirio.Logging;
using Jalvirio.WATSON;
using Jalvirio.WATSON.Quantities;
using Xunit;

namespace Tests
{
    /// <summary>002 Jalvirio.WATSON.</summary>
    public class WatsonTests
    {
        [Fact]
        public void FactoryCreatesImplementations()
        {
            Assert.IsType<DefaultMultimeter>(Factory.GetDefaultInstance<IMultimeter>());
            var gpib = Factory.GetInstance<IConfiguration>("GpibConfiguration");
            // The named lookup is expected to return a GPIB configuration whose default text form
            // lists Adapter and Address as zero.
            Assert.Equal("Adapter=0;Address=0", gpib.ToString());
            Assert.IsType<ConsoleLogger>(Factory.GetInstance<ILogger>());
            Assert.Contains(Factory.GetAllInstances<ITemperatureSimulator>(), simulator => simulator is DefaultTemperatureSimulator);
            // An abstract base (ConfigurationBase) is passed over for the classes that can be built.
            Assert.NotNull(Factory.GetInstance<IConfiguration>());
            Assert.Contains(Factory.GetAllInstances<ISwitch>(), instrument => instrument is DefaultSwitch);
            // The thrown type is compared by name; if nothing is thrown, Record.Exception returns
            // null and the GetType call makes the test fail.
            Assert.Equal("InstanceNotFoundException", Record.Exception(() => Factory.GetInstance<IFactory>()).GetType().Name);
            Assert.Equal("InstanceNotFoundException", Record.Exception(() => Factory.GetInstance<IConfiguration>("NoSuchConfiguration")).GetType().Name);
        }

        [Fact]
        public void DefaultInstrumentsAreInert()
        {
            var thermocouple = new DefaultTCSimulator();
            // A default thermocouple simulator is expected to report absolute zero in Celsius,
            // -273.15, checked to six decimals.
            Assert.Equal(-273.15, thermocouple.MaxTemperature.Value, 6);
            Assert.Equal(0, new DefaultPowerSupply().GetVoltage().Value);
            Assert.NotNull(new DefaultPowerSupply().GetPort(PowerSupplyPortTypes.VoltageSense));
            Assert.NotNull(new DefaultRtdSimulator().GetPort(RtdSimulatorPortTypes.Source1));

            // Assert.Single fails unless the default switch exposes exactly one module.
            var module = (Module)Assert.Single(new DefaultSwitch().Modules);
            Assert.Equal(0, module.Slot);
            Assert.True(module.ConnectChannels(1, 2));
            // The test expects channel order to matter: connecting 2 to 1 reports false after 1 to
            // 2 succeeded.
            Assert.False(module.ConnectChannels(2, 1));
            Assert.True(module.DisconnectChannels(1, 2));
            // A second disconnect of the same pair is expected to report false because the pair is
            // already open.
            Assert.False(module.DisconnectChannels(1, 2));
        }

        [Fact]
        public void QuantitiesScaleByPrefix()
        {
            // Milli scales 5 to 0.005 and Micro scales 3 to 3e-6; the Kelvin-to-Celsius cast gives
            // 300 - 273.15 = 26.85.
            Assert.Equal(0.005, new Voltage<Volt<Milli>>(5).SiValue, 9);
            Assert.Equal(3e-6, new Current<Ampere<Micro>>(3).SiValue, 12);
            Assert.Equal(26.85, ((Temperature<Celsius>)new Temperature<Kelvin>(300)).Value, 6);
        }

        private class Meter : LabMeterBase
        {
            public Meter() : base("Meter") { }
            /// <summary>
            /// When set, OpenConnection throws this exception, which steers the outcome of
            /// TryOpenConnection.
            /// </summary>
            public Exception Failure;
            public override void OpenConnection() { if (Failure != null) throw Failure; }
            public override void CloseConnection() { }
        }

        /// <summary>
        /// The Logging attribute marks this class for the logging aspect, whose console output the
        /// logging fact inspects.
        /// </summary>
        [Logging]
        private class LoggedMeter : LabMeterBase
        {
            public LoggedMeter() : base("Logged") { }
            public override void OpenConnection() { }
            public override void CloseConnection() { }
        }

        [Fact]
        public void LabMeterTryOpenConnectionMapsOnlyConnectionExceptions()
        {
            Assert.True(new Meter().TryOpenConnection());
            Assert.False(new Meter { Failure = new ConnectionException("no answer") }.TryOpenConnection());
            // TryOpenConnection is expected to return false only for ConnectionException and to
            // let any other exception propagate.
            Assert.Throws<InvalidOperationException>(() => new Meter { Failure = new InvalidOperationException() }.TryOpenConnection());
        }

        [Fact]
        public void LoggingAspectWritesCallsAndReturns()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Console output is redirected into a StringWriter so the logged lines can be searched
            // after the call.
            Console.SetOut(output);
            try
            {
                ILabMeter meter = new LoggedMeter();
                Assert.True(meter.TryOpenConnection());
            }
            finally
            {
                // Restored in finally so a failing assertion does not leave the shared console
                // redirected for later tests.
                Console.SetOut(console);
            }
            Assert.Contains("INFO  Call: Jalvirio.WATSON.LabMeterBase.TryOpenConnection()", output.ToString());
            // The logged name is the base-class method, and the return line includes the result in
            // brackets.
            Assert.Contains("INFO  Return: Jalvirio.WATSON.LabMeterBase.TryOpenConnection(returned [True])", output.ToString());
        }

        [Fact]
        public void CommInterfacePollRereadsUntilValueOrTimeout()
        {
            var device = new PolledDevice { Values = new Queue<object>(new object[] { 1, 2, 3 }) };
            // The target "3" is text while the values are Int32, so success after exactly three
            // reads shows the text is matched against the read value.
            Assert.True(device.Poll(new PolledParameter(ParameterTypes.Int32), "3", TimeSpan.FromSeconds(5)));
            Assert.Equal(3, device.Reads);

            device = new PolledDevice { Values = new Queue<object>(new object[] { 1.0f, 4.96f }) };
            // The second read, 4.96, lies within 0.1 of 5.0 (difference 0.04), so the poll is
            // expected to succeed on it.
            Assert.True(device.Poll(new PolledParameter(ParameterTypes.Float), 5.0, TimeSpan.FromSeconds(5), 0.1f));

            device = new PolledDevice { Connects = false };
            Assert.False(device.Poll(new PolledParameter(ParameterTypes.Int32), 1, TimeSpan.FromMilliseconds(50)));
            // No reads show that Poll gives up after the failed open instead of reading.
            Assert.Equal(0, device.Reads);

            Assert.Throws<ArgumentNullException>(() => device.Poll(null, 1, TimeSpan.FromSeconds(1)));
            Assert.Throws<ArgumentOutOfRangeException>(() => device.Poll(new PolledParameter(ParameterTypes.Int32), 1, TimeSpan.Zero));
            // A null parameter, a zero timeout and a negative tolerance are each expected to be
            // rejected by argument checks.
            Assert.Throws<ArgumentOutOfRangeException>(() => device.Poll(new PolledParameter(ParameterTypes.Int32), 1, TimeSpan.FromSeconds(1), -1));
        }

        [Fact]
        public void ConfigurationsAreKeyValues()
        {
            var serial = new SerialConfiguration(port: 3, baudRate: 38400);
            serial.SetProperties(new Dictionary<string, string> { ["DtrEnable"] = "True" });
            var copy = (SerialConfiguration)serial.Clone();
            // The clone was taken before this change, so the copy keeps port 3 and the DtrEnable
            // value set from text.
            serial.SetProperty("Port", "7");
            Assert.Equal(3, copy.Port);
            Assert.True(copy.DtrEnable);
            // The text form starts with Port and then BaudRate in that order, separated by
            // semicolons.
            Assert.StartsWith("Port=3;BaudRate=38400;", copy.ToString());

            var usb = new UsbConfiguration(vendorId: 0x1234, modelNumber: 0x0403);
            var read = new UsbConfiguration();
            // GetAllProperties output fed into SetProperties on a fresh instance round-trips both
            // identifiers.
            read.SetProperties(usb.GetAllProperties());
            Assert.Equal(0x1234, read.VendorId);
            Assert.Equal(0x0403, read.ModelNumber);

            var error = Assert.Throws<ConfigurationException>(() => serial.SetProperty("Parity", "None"));
            // The exception message names the unknown key exactly, so changes to this wording
            // break the assertion.
            Assert.Equal("The configuration has no property 'Parity'.", error.Message);
            Assert.Throws<ConfigurationException>(() => new LanConfiguration().SetProperty("Mac", "x"));
        }

        [Fact]
        public void IOLinkDecodersReadTheSpecificationLayouts()
        {
            Assert.Equal(6.3, new CycleTime(0x3F).Time, 6);
            Assert.Equal(10.4, new CycleTime(0x4A).Time, 6);
            // Times between codes are expected to move up to the next representable time: 6.39
            // becomes 6.4 and 31.9 becomes 32.
            Assert.Equal(6.4, new CycleTime(6.39f).Time, 6);
            Assert.Equal(32, new CycleTime(31.9f).Time, 6);
            Assert.Equal(0x4A, new CycleTime(10.4f).Code);

            var status = new IOLinkEventStatusCode(0x1F);
            Assert.Equal(0x1F, status.EventCode);
            Assert.Equal(0x1F, status.ActivatedEvents);
            // With 0x3F, all six low bits are expected back unchanged as ActivatedEvents.
            Assert.Equal(0x3F, new IOLinkEventStatusCode(0x3F).ActivatedEvents);

            var page = new DirectParameterPage1(new byte[] { 0, 0x4A, 0x0A, 0x01, 0x11, 0x82, 0x00, 0x01, 0x23, 0x45, 0x67, 0x89, 0x00, 0x02, 0, 0 });
            Assert.Equal(10.4, page.MasterCycleTime.Time, 6);
            Assert.Equal("1", page.RevisionID.MajorRevision);
            // VendorId 0x0123 and DeviceId 0x456789 appear in the array in that byte order, so
            // multi-byte identifiers are read most significant byte first.
            Assert.Equal(0x0123, page.VendorId);
            Assert.Equal(0x456789, page.DeviceId);
            Assert.True(page.MSequenceCapability.IsduSupported);
            Assert.Equal(0x82, page.ProcessDataStructureIn.Code);
            // Major 1 and minor 2 pack as 0x21, major in the high nibble; a major of 0x10 does not
            // fit a nibble and is rejected.
            Assert.Equal(0x21, new RevisionId(1, 2).Code);
            Assert.Throws<ArgumentOutOfRangeException>(() => new RevisionId(0x10, 1));

            // The offset 1 skips the leading byte; the code 0x1800 comes from the two bytes after
            // 0xB4.
            var ioLinkEvent = new IOLinkEvent(new byte[] { 0xFF, 0xB4, 0x18, 0x00 }, 1);
            Assert.Equal(0x1800, ioLinkEvent.Code);
            Assert.Equal(IOLinkEventMode.Disappears, ioLinkEvent.Qualifier.Mode);
            // A two-byte array is expected to be rejected as too short to hold an event.
            Assert.Throws<ArgumentOutOfRangeException>(() => new IOLinkEvent(new byte[] { 0xB4, 0x18 }));
            Assert.Throws<ArgumentNullException>(() => new IOLinkEvent(null));

            // The description is compared exactly, including the CRLF and its spelling.
            Assert.Equal("OK - No Error.\r\nEverything alright, no error occured.", IOLinkErrorCode.Ok.GetDescription());
        }

        [Fact]
        public void HartSingleAndStatusMappings()
        {
            // 1.0f is expected as 3F 80 00 00, the most-significant-first IEEE 754 layout.
            Assert.Equal(new byte[] { 0x3F, 0x80, 0x00, 0x00 }, new HartSingle(1.0f).Value);
            Assert.True(HartSingle.IsNaN(float.NaN));
            // BitConverter uses machine byte order, so Reverse gives most-significant-first bytes
            // on little-endian machines.
            Assert.True(HartSingle.IsPositiveInfinity(BitConverter.GetBytes(float.PositiveInfinity).Reverse().ToArray()));
            Assert.True(HartSingle.IsNegativeInfinity(BitConverter.GetBytes(float.NegativeInfinity).Reverse().ToArray()));
            // A three-byte array is expected to be rejected as the wrong length, and a null array
            // with ArgumentNullException.
            Assert.Throws<ArgumentException>(() => new HartSingle(new byte[3]));
            Assert.Throws<ArgumentNullException>(() => new HartSingle((byte[])null));

            Assert.Equal(HartCommand231DeviceStatusCodes.MalfunctionOccurred, HartCondensedStatusMappingCodes.DeviceFailure.ToCmd231DeviceStatus());
            Assert.Equal(HartCondensedStatusMappingCodes.OK, HartCommand231DeviceStatusCodes.OkIdle.ToCondensedStatus());
            Assert.Equal(DiagnosticCodeStatusSignal.IOFailure, DiagnosticStatusSignal.NetworkFailure.ToDiagnosticCodeStatusSignal());
            Assert.Equal(DiagnosticStatusSignal.NoSignal, DiagnosticCodeStatusSignal.Ready.ToDiagnosticStatusSignal());
        }

        [Fact]
        public void TypeMapperConvertsTextValues()
        {
            Assert.Equal(ParameterTypes.BitEnum16, TypeMapper.Map("BIT_ENUM16"));
            Assert.Equal("UINT8", TypeMapper.Map(ParameterTypes.Byte));
            Assert.Equal((ushort)513, TypeMapper.ConvertValue(ParameterTypes.UInt16, "513", 2));
            Assert.Equal(1.5f, TypeMapper.ConvertValue(ParameterTypes.Float, "1.5", 4));
            Assert.Equal("abc", TypeMapper.ConvertValue(ParameterTypes.Int32, "abc", 4));
            Assert.Null(TypeMapper.ConvertValue(ParameterTypes.Int32, "", 4));
            // Hex text for a four-byte ByteArray is expected least significant byte first and
            // zero-padded: 34 12 00 00.
            Assert.Equal(new byte[] { 0x34, 0x12, 0, 0 }, TypeMapper.ConvertValue(ParameterTypes.ByteArray, "0x1234", 4));
            // Size 6 is expected to yield a single element, 0x1234.
            Assert.Equal(new uint[] { 0x1234 }, TypeMapper.ConvertValue(ParameterTypes.Uint32Array, "0x1234", 6));
            var options = new List<Entry> { new Entry("Pt100", "Pt100", 1), new Entry("Pt1000", "Pt1000", 2) };
            // Enum text is looked up by entry name, and that entry's value is returned as a byte.
            Assert.Equal((byte)2, TypeMapper.ConvertValue(ParameterTypes.Enum8, "Pt1000", 1, options));

            var sensor = new PolledParameter(ParameterTypes.Enum8) { EnumList = options };
            var conditional = new ConditionalValue(sensor, new Dictionary<string, object> { ["Pt100"] = 100, ["Pt1000"] = 1000 });
            // The device returns byte 2, which is Pt1000 in the sensor's enum list, and the
            // dictionary maps Pt1000 to 1000.
            Assert.Equal(1000, conditional.GetValue(new PolledDevice { Values = new Queue<object>(new object[] { (byte)2 }) }));
        }
    }
}

/*
 * Drives the CDI wrapper, the serial client built on it and the byte conversions against a device
 * whose starting values come from a description file copied for each test. Before every test the
 * process-wide CDI_DEVICE variable is pointed at a fresh copy of the TMT72 file, so writes in one
 * test never reach the next. The wrapper tests check that driver errors land in CommandResponse or
 * in CdiDllException. The client tests check that the same errors surface as CdiInterfaceException
 * or CommInterfaceException. The conversion test checks that GetBytes and ToType undo each other
 * for every listed type.
 */
using System;
using System.IO;
using Jalvirio.WATSON;
using Jalvirio.Watson.CommInterfaces;
using Jalvirio.Watson.CommInterfaces.Cdi;
using Jalvirio.Watson.TestObjects;
using Xunit;

namespace Tests
{
    /// <summary>The CDI stand-in is one device for the whole process: its users run one after another.</summary>
    [CollectionDefinition("CDI device")]
    public class CdiDevice
    {
        /// <summary>
        /// Names a fresh copy of the stand-in's description file (TMT72 or TMT82_SIL) for the next
        /// connection, so the device starts with the values of the file.
        /// </summary>
        public static void Use(string device)
        {
            // Each call gets its own unique folder, so the device only ever changes a copy and the
            // checked-in description keeps its values.
            var copy = Path.Combine(Stand.NewFolder("device"), device + ".txt");
            File.Copy(Path.Combine(Stand.Root, "stubs", "cdi", device + ".txt"), copy);
            // An environment variable is shared by the whole process, which is why every user of
            // this class sits in the one collection and runs in turn.
            Environment.SetEnvironmentVariable("CDI_DEVICE", copy);
        }
    }

    /// <summary>CdiDllWrapper and CdiSerialClient (005) against the CDIProtocolDLL stand-in.</summary>
    [Collection("CDI device")]
    public class CdiTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from the unchanged TMT72
        /// values.
        /// </summary>
        public CdiTests() => CdiDevice.Use("TMT72");

        private static readonly CdiParameterIndex Identification = new CdiParameterIndex(0, 0, 0, 0);
        private static readonly CdiParameterIndex Damping = new CdiParameterIndex(1, 10, 0, 0);

        [Fact]
        public void WrapperReadsWritesAndSendsFrames()
        {
            using (var wrapper = new CdiDllWrapper(3, 38400, false, false))
            {
                wrapper.Connect();
                Assert.True(wrapper.IsConnected);
                Assert.Equal(new byte[] { 0x48, 0, 1, 0x15, 0x27, 0, 0 }, wrapper.ReadParameter(Identification));

                // Only the four bytes from offset 1 are sent, so the leading and trailing 9s are
                // dropped and the read below returns 0x40, 0x20, 0, 0.
                wrapper.WriteParameter(Damping, new byte[] { 9, 0x40, 0x20, 0, 0, 9 }, 1, 4);
                Assert.Equal(CdiErrorCodes.NoError, wrapper.CommandResponse.ErrorCode);
                Assert.Equal(new byte[] { 0x40, 0x20, 0, 0 }, wrapper.ReadParameter(Damping));

                // Tunnel and flash frames come back unchanged from this device, so each send
                // returns its own bytes.
                Assert.Equal(new byte[] { 1, 2, 3 }, wrapper.SendTunnel(new byte[] { 1, 2, 3 }));
                Assert.Equal(new byte[] { 4, 5 }, wrapper.SendFlash(new byte[] { 4, 5 }));

                // A second wrapper on the running port finds its engine started and shares it.
                using (var second = new CdiDllWrapper(3, 38400, false, false))
                {
                    second.Connect();
                    Assert.True(second.IsConnected);
                    // The second wrapper reads the value written through the first, so both work
                    // on the same device state.
                    Assert.Equal(new byte[] { 0x40, 0x20, 0, 0 }, second.ReadParameter(Damping));
                }

                wrapper.Disconnect();
                Assert.False(wrapper.IsConnected);
                // After Disconnect, reads are refused with CdiDllException rather than returning
                // empty data.
                Assert.Throws<CdiDllException>(() => wrapper.ReadParameter(Identification));
            }
        }

        [Fact]
        public void WrapperReportsDriverErrors()
        {
            using (var wrapper = new CdiDllWrapper(5, 38400, false, false))
            {
                var error = Assert.Throws<CdiDllException>(() => wrapper.Connect());
                // Port 5 has no device, so Connect fails and the message carries the driver's
                // error name.
                Assert.Contains("StartErrorComPortDoesNotExist", error.Message);
                Assert.False(wrapper.IsConnected);
            }
            using (var wrapper = new CdiDllWrapper(3, 38400, false, false))
            {
                wrapper.Connect();
                // An unknown index does not throw in the wrapper; the failure shows only in
                // CommandResponse.ErrorCode.
                wrapper.WriteParameter(new CdiParameterIndex(9, 9, 0, 0), new byte[] { 1 }, 0, 1);
                Assert.Equal(CdiErrorCodes.AccInvalidIndex, wrapper.CommandResponse.ErrorCode);
                wrapper.Disconnect();
            }
        }

        [Fact]
        public void SerialClientReadsAndWritesParameters()
        {
            var client = new CdiSerialClient(3, 38400);
            client.OpenConnection();
            try
            {
                Assert.True(client.IsConnectionOpen);
                Assert.Equal(new byte[] { 0x2A }, client.ReadParameter(2, 27, 0, 0));
                // Index 1, 10, 0, 0 is the Damping parameter, and a float written as its bytes
                // reads back as 1.0f.
                client.WriteParameter(1, 10, 0, 0, CdiConvert.GetBytes(ParameterTypes.Float, 1.0f));
                Assert.Equal(1.0f, CdiConvert.ToType(ParameterTypes.Float, client.ReadParameter(1, 10, 0, 0)));
                Assert.Equal(CdiErrorCodes.NoError, client.ErrorCode);
            }
            finally
            {
                client.CloseConnection();
            }
            Assert.False(client.IsConnectionOpen);

            // A read on a closed client opens the connection first.
            Assert.Equal(0x48, client.ReadParameter(0, 0, 0, 0)[0]);
            client.CloseConnection();
        }

        [Fact]
        public void SerialClientTurnsErrorsIntoExceptions()
        {
            var client = new CdiSerialClient(3, 38400);
            try
            {
                var error = Assert.Throws<CdiInterfaceException>(() => client.ReadParameter(99, 1, 0, 0));
                Assert.Equal(CdiErrorCodes.AccInvalidIndex, error.Response.ErrorCode);
                // The client keeps the last error code as well as putting the whole response into
                // the exception.
                Assert.Equal(CdiErrorCodes.AccInvalidIndex, client.ErrorCode);
                Assert.Equal("CDI Response Error: AccInvalidIndex -> Access error 0xB0", error.Message);

                // Damping held four bytes, and a one-byte value is rejected with a length error
                // instead of being written.
                error = Assert.Throws<CdiInterfaceException>(() => client.WriteParameter(1, 10, 0, 0, new byte[] { 1 }));
                Assert.Equal(CdiErrorCodes.AccWriteLengthError, error.Response.ErrorCode);
            }
            finally
            {
                client.CloseConnection();
            }

            var absent = new CdiSerialClient(5, 38400);
            var failure = Assert.Throws<CommInterfaceException>(() => absent.OpenConnection());
            // The driver's CdiDllException is kept as the inner exception of the general
            // CommInterfaceException.
            Assert.IsType<CdiDllException>(failure.InnerException);
            Assert.False(absent.IsConnectionOpen);
        }

        [Fact]
        public void CdiConvertRoundTripsEachType()
        {
            // Each row pairs a type, a value and its bytes. Multi-byte numbers are little-endian,
            // so (short)-2 becomes 0xFE, 0xFF and 0x01020304u becomes 4, 3, 2, 1. The packed
            // string turns eight characters into six bytes.
            var values = new (ParameterTypes Type, object Value, byte[] Bytes)[]
            {
                (ParameterTypes.Byte, (byte)7, new byte[] { 7 }),
                (ParameterTypes.SByte, (sbyte)-2, new byte[] { 0xFE }),
                (ParameterTypes.Enum16, (ushort)0x1234, new byte[] { 0x34, 0x12 }),
                (ParameterTypes.Int16, (short)-2, new byte[] { 0xFE, 0xFF }),
                (ParameterTypes.BitEnum32, 0x01020304u, new byte[] { 4, 3, 2, 1 }),
                (ParameterTypes.Int32, -1, new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }),
                (ParameterTypes.Float, 1.5f, BitConverter.GetBytes(1.5f)),
                (ParameterTypes.Double, 0.25, BitConverter.GetBytes(0.25)),
                (ParameterTypes.String, "Tag é", new byte[] { 0x54, 0x61, 0x67, 0x20, 0xE9 }),
                (ParameterTypes.PackedString, "TT-101  ", new byte[] { 0x51, 0x4B, 0x71, 0xC3, 0x18, 0x20 }),
                (ParameterTypes.ByteArray, new byte[] { 1, 2 }, new byte[] { 1, 2 }),
                (ParameterTypes.Uint32Array, new uint[] { 1, 2 }, new byte[] { 1, 0, 0, 0, 2, 0, 0, 0 }),
            };
            foreach (var (type, value, bytes) in values)
            {
                Assert.Equal(bytes, CdiConvert.GetBytes(type, value));
                // Converting the bytes back must give the original value, including for the two
                // array types.
                Assert.Equal(value, CdiConvert.ToType(type, bytes));
            }
            // A type number that names no member is refused with NotSupportedException.
            Assert.Throws<NotSupportedException>(() => CdiConvert.ToType((ParameterTypes)200, new byte[1]));
        }
    }
}

/*
 * Runs the IO-Link master against a device on COM7 and checks each of its services: the direct
 * parameter page, indexed reads and writes, process data, events, the fallback command and
 * transparent mode. A second test checks how failures surface. A missing master comes out as
 * CommInterfaceException. ISDU and driver library errors come out as IOLinkInterfaceException, and
 * ISDU errors also update ResponseCode.
 */
using System.Linq;
using System.Text;
using Jalvirio.WATSON;
using Jalvirio.Watson.CommInterfaces;
using Jalvirio.Watson.CommInterfaces.IOLink;
using Xunit;

namespace Tests
{
    /// <summary>TmgIOLinkMaster (006) against the TMGIOLUSBIF20 stand-in: one master on COM7.</summary>
    public class IOLinkTests
    {
        [Fact]
        public void MasterServesTheDeviceOnItsPort()
        {
            var master = new TmgIOLinkMaster(7, IOLinkPin.Pin4, 1000);
            master.OpenConnection();
            try
            {
                Assert.True(master.IsConnectionOpen);
                var page = master.ReadDirectParameterPage1();
                Assert.Equal(0x456789, page.DeviceId);
                // The cycle time is a double, so it is compared to six decimal places.
                Assert.Equal(10.4, page.MasterCycleTime.Time, 6);

                master.Write(0x18, 0, Encoding.ASCII.GetBytes("TEST-TAG        "));
                // Reading index 0x18 returns the whole sixteen-character tag just written,
                // trailing spaces included.
                Assert.Equal("TEST-TAG        ", Encoding.ASCII.GetString(master.Read(0x18)));
                Assert.Equal(new byte[] { 0x01, 0xF4 }, master.Read(0x40, 2));
                Assert.Equal(IOLinkErrorCode.Ok, master.ResponseCode);

                Assert.Equal(new byte[] { 0x41, 0xBC, 0, 0 }, master.ReadProcessData());
                Assert.True(master.IsProcessDataValid());

                Assert.True(master.IsEventPending());
                // Exactly one event is queued, and its qualifier splits into mode, type, instance
                // and source.
                var ioLinkEvent = Assert.Single(master.ReadEvents());
                Assert.Equal(0x4000, ioLinkEvent.Code);
                Assert.Equal(IOLinkEventMode.Appears, ioLinkEvent.Qualifier.Mode);
                Assert.Equal(IOLinkEventType.Warning, ioLinkEvent.Qualifier.Type);
                Assert.Equal(IOLinkEventInstance.Application, ioLinkEvent.Qualifier.Instance);
                Assert.Equal(IOLinkEventSource.Device, ioLinkEvent.Qualifier.Source);
                // Reading the events empties the queue, so nothing is pending afterwards.
                Assert.False(master.IsEventPending());

                master.WriteFallbackCommand();
                // After the fallback command the device sends no process data and marks it
                // invalid.
                Assert.Empty(master.ReadProcessData());
                Assert.False(master.IsProcessDataValid());

                // The test passes when this call returns without an exception.
                master.StartTransparentMode(new TransparentModeConfig(38400, true, new byte[] { 0x55 }, new byte[] { 0xAA, 0x01 },
                    10, 100, 100, TransmissionFlags.TransFlags8Bit | TransmissionFlags.TransFlagsEvenParity, 50, 500, 1));
            }
            finally
            {
                master.CloseConnection();
            }
            Assert.False(master.IsConnectionOpen);
        }

        [Fact]
        public void MasterErrorsBecomeExceptions()
        {
            var absent = new TmgIOLinkMaster(5);
            var error = Assert.Throws<CommInterfaceException>(() => absent.OpenConnection());
            // The inner exception names the port that was searched.
            Assert.Equal("No IO-Link master found on COM-Port: 5", error.InnerException.Message);

            // Passes the pin as the number 4, where the first test uses IOLinkPin.Pin4.
            var master = new TmgIOLinkMaster(7, 4, 1000);
            master.OpenConnection();
            try
            {
                var isdu = Assert.Throws<IOLinkInterfaceException>(() => master.Read(0x99));
                Assert.Equal(IOLinkErrorCode.IdxNotAvail, master.ResponseCode);
                // ISDU errors give the code's name and hex value, then its description.
                Assert.StartsWith("IO-Link Error: IdxNotAvail (0x8011) -> ", isdu.Message);

                Assert.Throws<IOLinkInterfaceException>(() => master.Write(0x10, 0, new byte[] { 1 }));
                Assert.Equal(IOLinkErrorCode.IdxNotWriteable, master.ResponseCode);

                var dll = Assert.Throws<IOLinkInterfaceException>(() => master.StartTransparentMode(
                    new TransparentModeConfig(9600, false, new byte[1], new byte[1], 0, 0, 0, 0, 0, 0, 0)));
                // Errors from the driver library, here for a configuration of zeros, show their
                // negative code and its text.
                Assert.Contains("-10 -> One of the function parameters is invalid.", dll.Message);
            }
            finally
            {
                master.CloseConnection();
            }

            // A code that names no member has no texts, rather than failing on the lookup.
            Assert.Equal("\r\n", ((IOLinkErrorCode)0x1234).GetDescription());
        }
    }
}

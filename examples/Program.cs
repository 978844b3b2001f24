/*
 * Example of the device libraries: a CDI client (005) on COM3 and an IO-Link master (006) on COM7,
 * with the console logger of Jalvirio.Logging (002). Run it against a CDI modem and a TMG USB
 * IO-Link master, or here against the stand-ins of stubs/cdi and stubs/iolink.
 */
using System;
using Jalvirio.Logging;
using Jalvirio.WATSON;
using Jalvirio.Watson.CommInterfaces.Cdi;
using Jalvirio.Watson.CommInterfaces.IOLink;
using Jalvirio.Watson.TestObjects;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Each argument is optional and read positionally: the first picks the CDI port
            // (default 3), the second the IO-Link port (default 7). A non-numeric argument makes
            // int.Parse throw before anything is opened.
            int comPort = args.Length > 0 ? int.Parse(args[0]) : 3;
            int ioLinkPort = args.Length > 1 ? int.Parse(args[1]) : 7;
            // The two runs are sequential and nothing here catches their exceptions, so an error
            // escaping Cdi ends Main before IOLink starts.
            Cdi(comPort);
            IOLink(ioLinkPort);
            return 0;
        }

        private static void Cdi(int comPort)
        {
            var client = new CdiSerialClient(comPort, 38400, logger: new ConsoleLogger());
            // OpenConnection comes before the try, so CloseConnection in the finally runs only
            // once the connection has opened.
            client.OpenConnection();
            try
            {
                // Address 0,0,0,0 holds the identification bytes. A UInt16 is taken at offset 0
                // and a UInt32 at offset 3, so the reply must be at least 7 bytes long or
                // BitConverter throws.
                byte[] identification = client.ReadParameter(0, 0, 0, 0);
                Console.WriteLine($"Part number {BitConverter.ToUInt16(identification, 0)}, firmware {BitConverter.ToUInt32(identification, 3)}");

                // The value is written and read back with the same parameter type, so CdiConvert
                // turns 2.5f into bytes and back into a float for the comparison.
                client.WriteParameter(1, 10, 0, 0, CdiConvert.GetBytes(ParameterTypes.Float, 2.5f));
                var readBack = CdiConvert.ToType(ParameterTypes.Float, client.ReadParameter(1, 10, 0, 0));
                Console.WriteLine($"Damping written and read back: {readBack} s");

                // Only CdiInterfaceException is caught here. Any other error still reaches the
                // outer finally, which closes the port.
                try
                {
                    client.ReadParameter(99, 1, 0, 0);
                }
                catch (CdiInterfaceException e)
                {
                    // ErrorCode is read after the failed call, so it reports that read's error.
                    Console.WriteLine($"Block 99 parameter 1: {e.Message} ({client.ErrorCode})");
                }
            }
            finally
            {
                client.CloseConnection();
            }
        }

        private static void IOLink(int comPort)
        {
            var master = new TmgIOLinkMaster(comPort, IOLinkPin.Pin4, logger: new ConsoleLogger());
            master.OpenConnection();
            try
            {
                var page = master.ReadDirectParameterPage1();
                Console.WriteLine($"IO-Link device 0x{page.DeviceId:X6} of vendor 0x{page.VendorId:X4}, revision {page.RevisionID.MajorRevision}.{page.RevisionID.MinorRevision}");

                // The text is padded with spaces to 16 ASCII characters. It is written with 0 as
                // the second argument and read back from 0x18 alone.
                master.Write(0x18, 0, System.Text.Encoding.ASCII.GetBytes("EXAMPLE-TAG     "));
                Console.WriteLine($"Tag written and read back: {System.Text.Encoding.ASCII.GetString(master.Read(0x18))}");

                byte[] processData = master.ReadProcessData();
                // BitConverter.ToString prints the bytes as hyphen-separated hex pairs, for
                // example "01-2A".
                Console.WriteLine($"Process data [{BitConverter.ToString(processData)}], valid: {master.IsProcessDataValid()}");
            }
            finally
            {
                master.CloseConnection();
            }
        }
    }
}

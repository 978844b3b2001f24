/*
 * Example of the device libraries: a CDI client (005) on COM3, with the console logger of
 * Jalvirio.Logging (002). Run it against a CDI modem, or here against the stand-in of stubs/cdi.
 */
using System;
using System.Linq;
using Jalvirio.Logging;
using Jalvirio.WATSON;
using Jalvirio.Watson.CommInterfaces.Cdi;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int comPort = args.Length > 0 ? int.Parse(args[0]) : 3;
            var client = new CdiSerialClient(comPort, 38400, logger: new ConsoleLogger());
            client.OpenConnection();
            try
            {
                byte[] identification = client.ReadParameter(0, 0, 0, 0);
                Console.WriteLine($"Part number {BitConverter.ToUInt16(identification, 0)}, firmware {BitConverter.ToUInt32(identification, 3)}");

                byte[] damping = BitConverter.GetBytes(2.5f).Reverse().ToArray();
                client.WriteParameter(1, 10, 0, 0, damping);
                float readBack = BitConverter.ToSingle(client.ReadParameter(1, 10, 0, 0).Reverse().ToArray(), 0);
                Console.WriteLine($"Damping written and read back: {readBack} s");

                try
                {
                    client.ReadParameter(99, 1, 0, 0);
                }
                catch (CdiInterfaceException e)
                {
                    Console.WriteLine($"Block 99 parameter 1: {e.Message} ({client.ErrorCode})");
                }
            }
            finally
            {
                client.CloseConnection();
            }
            return 0;
        }
    }
}

using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;

namespace BRALADOR.Common
{
    /// <summary>
    /// A serial port: its name (COM3) and the name Windows shows for it, e.g. "USB Serial Port (COM3)".
    /// </summary>
    public class ComPortInfo
    {
        public string Name { get; set; }
        public string Description { get; set; }

        public override string ToString() => Description;
    }

    public static class ComPortHelper
    {
        /// <summary>
        /// The serial ports of this computer; where Windows names no device for a port, its
        /// description is the port name.
        /// </summary>
        public static List<ComPortInfo> GetAllComPorts()
        {
            var captions = new List<string>();
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_PnPEntity WHERE Caption LIKE '%(COM%'"))
                    captions.AddRange(searcher.Get().Cast<ManagementBaseObject>().Select(device => (string)device["Caption"]));
            }
            catch (System.Exception)
            {
                // No device information (WMI is missing or refused): the port names stand alone.
            }

            return SerialPort.GetPortNames().Distinct().OrderBy(name => name).Select(name => new ComPortInfo
            {
                Name = name,
                Description = captions.FirstOrDefault(caption => caption.EndsWith("(" + name + ")")) ?? name
            }).ToList();
        }
    }
}

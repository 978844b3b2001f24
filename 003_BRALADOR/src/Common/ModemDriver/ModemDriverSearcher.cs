/*
 * Looks up, through WMI, the Plug and Play device and signed driver behind each serial port
 * (Win32_SerialPort -> Win32_PnPEntity -> Win32_PnPSignedDriver) when it is created, and keeps one
 * ModemDriver per port. Where WMI is not available the list stays empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace BRALADOR.Common.ModemDriver
{
    public class ModemDriverSearcher
    {
        public ModemDriverSearcher()
        {
            try
            {
                using (var ports = new ManagementObjectSearcher("SELECT * FROM Win32_SerialPort"))
                    foreach (ManagementObject port in ports.Get())
                        foreach (ManagementObject device in port.GetRelated("Win32_PnPEntity"))
                            ModemDrivers.Add(Describe(device));
            }
            catch (System.Exception)
            {
                // No WMI here, or the query was refused: no drivers are known.
            }
        }

        public List<ModemDriver> ModemDrivers { get; } = new List<ModemDriver>();

        private static ModemDriver Describe(ManagementObject device)
        {
            string deviceId = (string)device["DeviceID"];
            var driver = new ManagementObjectSearcher($"SELECT * FROM Win32_PnPSignedDriver WHERE DeviceID = '{deviceId.Replace(@"\", @"\\")}'")
                .Get().Cast<ManagementObject>().FirstOrDefault();
            return new ModemDriver
            {
                ClassGuid = (string)device["ClassGuid"],
                Description = (string)device["Description"],
                DeviceID = deviceId,
                Name = (string)device["Name"],
                Manufacturer = (string)device["Manufacturer"],
                HardWareID = string.Join(";", (string[])device["HardwareID"] ?? new string[0]),
                DeviceClass = (string)driver?["DeviceClass"],
                DeviceName = (string)driver?["DeviceName"],
                DriverDate = (string)driver?["DriverDate"],
                DriverName = (string)driver?["DriverName"],
                DriverVersion = (string)driver?["DriverVersion"],
                DriverProviderName = (string)driver?["DriverProviderName"],
                FriendlyName = (string)driver?["FriendlyName"],
                InfName = (string)driver?["InfName"],
                IsSigned = driver?["IsSigned"]?.ToString(),
                Location = (string)driver?["Location"],
                PDO = (string)driver?["PDO"],
                Signer = (string)driver?["Signer"],
                Started = device["Status"]?.ToString()
            };
        }
    }
}

/*
 * Holds one device's driver and Plug and Play details as plain text, with no logic of its own.
 * Every property is a separately settable string, so nothing keeps them consistent with each
 * other, and values such as the driver date, the signed state and the started state stay as text.
 * Whoever fills the object chooses its source, and readers must parse any value they need as
 * another type.
 */
using System.Management;


namespace BRALADOR.Common.ModemDriver
{
    /// <summary>
    /// Stores the results of a query to WMI for device associated with a Win32_SerialPort instance. 
    // Eg. ManagementObject GetByPath("Win32_SerialPort").GetRelated("Win32_PnPEntity")
    /// </summary>
    public class ModemDriver
    {
        public string ClassGuid { get; set; }
        public string CompatID { get; set; }
        public string Description { get; set; }
        public string DeviceClass { get; set; }
        public string DeviceID { get; set; }
        public string DeviceName { get; set; }
        public string DevLoader { get; set; }
        public string DriverDate { get; set; }
        public string DriverName { get; set; }
        public string DriverVersion { get; set; }
        public string FriendlyName { get; set; }
        public string HardWareID { get; set; }
        public string InfName { get; set; }
        public string InstallDate { get; set; }
        public string IsSigned { get; set; }
        public string Location { get; set; }
        public string Manufacturer { get; set; }
        public string Name { get; set; }
        public string PDO { get; set; }
        public string DriverProviderName { get; set; }
        public string Signer { get; set; }
        public string Started { get; set; }
        public string StartMode { get; set; }
        public string Status { get; set; }
        public string SystemCreationClassName { get; set; }
        public string SystemName { get; set; }
        
    }
}

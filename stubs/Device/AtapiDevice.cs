// Stand-in for the ATAPI hard-disk device access of the product (a device that these machines do not expose):
// it reports no disk serial number, and this machine's identity (/etc/machine-id, else the machine name) as its code.
using System;
using System.IO;

namespace Lorririx.API.Device
{
    public class HardDiskInfo
    {
        public string SerialNumber = "";
    }

    public static class AtapiDevice
    {
        /// <summary>
        /// driveIndex is ignored, and the serial number is always empty.
        /// </summary>
        public static HardDiskInfo GetHddInfo(byte driveIndex)
        {
            return new HardDiskInfo();
        }

        public static string getHostMachineCode()
        {
            return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
        }
    }
}

/*
 * Builds a device code from the serial number that WMI reports for a physical disk, and returns an
 * empty string when no serial can be read.
 */
using System;
using System.Management;

namespace PrinoVio.APISdk.Utils
{
    public class HardDeviceUtils
    {
        /// <summary>
        /// 获取硬盘ID
        /// </summary>
        /// <returns>硬盘ID</returns>
        private static string GetHardDiskID()
        {
            string HardDiskLabel = "";

            try
            {
                // The first Win32_PhysicalMedia entry with a non-null SerialNumber wins, trimmed.
                // Entries without a serial are skipped.
                using (ManagementObjectSearcher search = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia"))
                {
                    ManagementObjectCollection moc = search.Get();
                    if (moc != null)
                    {
                        foreach (ManagementObject mo in moc)
                        {
                            if (mo["SerialNumber"] != null)
                            {
                                HardDiskLabel = mo["SerialNumber"].ToString().Trim();
                                search.Dispose();
                                moc.Dispose();
                                break;
                            }
                        }
                    }
                }

            }
            catch
            {
                // Any WMI failure gives an empty code, which the WeChat device lookup rejects as a
                // parameter error.
                HardDiskLabel = "";
            }
            return HardDiskLabel;
        }

        /// <summary>
        /// 获取设备的机器码
        /// </summary>
        /// <returns></returns>
        public static string GetDeviceCode()
        {
            // The device code is exactly that disk serial, so it changes if the disk reporting
            // first changes.
            return GetHardDiskID();
        }
    }
}

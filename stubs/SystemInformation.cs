// Stand-in for the support framework's system information: the product's details from WMI and the
// OS version.
using System;
using System.Management;

namespace IXVEVO.SupportFramework.Common.SystemInformation
{
    public class HPSystemInformation
    {
        public string ProductName
        {
            get { return Query("Win32_ComputerSystemProduct", "Name"); }
        }

        public string SerialNumber
        {
            get { return Query("Win32_BIOS", "SerialNumber"); }
        }

        public string ProductNumber
        {
            get { return Query("Win32_ComputerSystem", "SystemSKUNumber"); }
        }

        /// <summary>
        /// The first instance's value, or an empty text where WMI has none.
        /// </summary>
        private static string Query(string wmiClass, string property)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
                {
                    foreach (ManagementBaseObject item in searcher.Get())
                    {
                        return Convert.ToString(item[property]).Trim();
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
    }

    public static class OSInformation
    {
        public static string OSVersion
        {
            get { return Environment.OSVersion.VersionString; }
        }
    }
}

using System.Net.NetworkInformation;

namespace CALLAVIO.Class
{
    class PCIdentificationHelper
    {
        /// <summary>
        /// MAC address of the first network card that has one ("" when none).
        /// </summary>
        public static string GetMacAddress()
        {
            // Order follows GetAllNetworkInterfaces, so "first" is whatever order the system
            // reports.
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                string sMac = nic.GetPhysicalAddress().ToString();
                // PhysicalAddress.ToString gives hex without separators; trimming zeros leaves ""
                // for an empty or all-zero address, so such cards are skipped.
                if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && sMac.Trim('0') != "")
                    return sMac;
            }
            return "";
        }
    }
}

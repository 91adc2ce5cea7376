/*
 * Builds identifiers of the current machine for license locking. MachineName passes through the
 * environment's name. MachineKey uses the web server's machine name during an HTTP request and
 * otherwise a list of MAC addresses read through WMI, which is cached after the first lookup.
 */
using System;
using System.Management;
using System.Text;
using System.Web;

namespace Gizmox.WebGUI.Licensing
{
    /// <summary>
    /// Provides machine identification used for license locking.
    /// </summary>
    internal static class EnvironmentHelper
    {
        private static string mstrMachineKey = null;

        /// <summary>
        /// Gets Environment Machine name.
        /// </summary>
        internal static string MachineName
        {
            get
            {
                return Environment.MachineName;
            }
        }

        /// <summary>
        /// Gets Environment Machine Key, used for locking
        /// </summary>
        internal static string MachineKey
        {
            get
            {
                if (mstrMachineKey == null)
                {                    

                    // Under an HTTP request the server name is returned without being stored, so
                    // only the MAC lookup outside a request is cached.
                    if (HttpContext.Current != null)
                    {
                        return HttpContext.Current.Server.MachineName;
                    }

                    // An empty result is non-null and is cached too, so a machine with no
                    // IP-enabled adapter is not queried again.
                    mstrMachineKey = FindMACAddress();
                }

                return mstrMachineKey;
            }
        }

        /// <summary>
        /// Get MAC address from WMI.
        /// </summary>
        /// <returns>MAC address</returns>
        public static string FindMACAddress()
        {
            ManagementClass objClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection objCol = objClass.GetInstances();
            StringBuilder strMACAddress = new StringBuilder();
            foreach (ManagementObject objMO in objCol)
            {
                object objMACAddress = objMO["MacAddress"];
                if (objMACAddress != null)
                {
                    if ((bool)objMO["IPEnabled"])
                    {
                        string strMAC = objMO["MacAddress"].ToString();                        
                        if (!string.IsNullOrEmpty(strMAC))
                        {
                            // Colons are stripped and addresses are joined with ';'. For example,
                            // 00:1A:2B:3C:4D:5E and 00:1A:2B:3C:4D:5F give
                            // "001A2B3C4D5E;001A2B3C4D5F". The duplicate check is a substring test
                            // on that joined text.
                            strMAC = strMAC.Replace(":", string.Empty);
                            if (!strMACAddress.ToString().Contains(strMAC))
                            {
                                if (strMACAddress.Length > 0)
                                {
                                    strMACAddress.Append(";");
                                }
                                strMACAddress.Append(strMAC);
                            }
                        }
                        objMO.Dispose();
                    }
                }
            }

            return strMACAddress.ToString();
        }
        
    }
}

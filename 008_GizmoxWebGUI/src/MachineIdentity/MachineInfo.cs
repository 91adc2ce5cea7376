using System;
using System.Text;

namespace Gizmox.WebGUI.MachineIdentity
{
	internal static class MachineInfo
	{
		private static string _key;

		/// <summary>
		/// Gets the name of the machine.
		/// </summary>
		/// <value>The name of the machine.</value>
		internal static string MachineName
		{
			get
			{
				return Environment.MachineName;
			}
		}

		/// <summary>
		/// Gets the activation machine ID.
		/// </summary>
		/// <value>The activation machine ID.</value>
		internal static string MachineKey
		{
			get
			{

				// Only the MAC-based key is cached. Inside a web request the server's machine name
				// is returned on each call and not stored.
				if (_key == null)
				{
					if (System.Web.HttpContext.Current != null)
					{
						return System.Web.HttpContext.Current.Server.MachineName;
					}
					else
					{
						_key = FindMACAddress();
					}
				}
				return _key;
			}
		}

		/// <summary>
		/// Finds the MAC address.
		/// </summary>
		/// <returns></returns>
		public static string FindMACAddress()
		{
			System.Management.ManagementClass mc = new System.Management.ManagementClass(ResourceStrings.B(11082));
			System.Management.ManagementObjectCollection moc = mc.GetInstances();
			StringBuilder builder = new StringBuilder();


			foreach (System.Management.ManagementObject mo in moc)
			{
				if (mo["MacAddress"] == null)
				{
					continue;
				}
				// Only IP-enabled adapters count. Colons are stripped and repeats skipped:
				// "00:1A:2B:3C:4D:5E" gives "001A2B3C4D5E", and two adapters join as "X_Y". With
				// no match the result is empty.
				if ((bool)mo["IPEnabled"])
				{
					String strMacAdd = (mo["MacAddress"]).ToString();
					if (!String.IsNullOrEmpty(strMacAdd))
					{
						strMacAdd = strMacAdd.Replace(":", string.Empty);
						if (!builder.ToString().Contains(strMacAdd))
						{
							if (builder.Length > 0)
							{
								builder.Append("_");
							}

							builder.Append(strMacAdd);
						}
					}
					mo.Dispose();
				}
			}

			return builder.ToString();
		}
	}
}

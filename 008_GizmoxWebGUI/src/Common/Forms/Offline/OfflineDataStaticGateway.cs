using System;

namespace Gizmox.WebGUI.Common.Forms.Offline
{
	/// <summary>
	/// Builds the addresses of static gateway methods that offline client code requests data from.
	/// </summary>
	public static class OfflineDataStaticGateway
	{
		/// <summary>
		/// Gets the address of a gateway method with one parameter. The parameter goes into the
		/// path, so the caller may append its own query string.
		/// </summary>
		/// <typeparam name="TGateway">The gateway type</typeparam>
		/// <param name="strMethod">The gateway method</param>
		/// <param name="strParameterName">The parameter name</param>
		/// <param name="strParameterValue">The parameter value</param>
		public static string GetUrl<TGateway>(string strMethod, string strParameterName, string strParameterValue)
		{
			return string.Format("{0}.{1}.wgx/{2}/{3}", typeof(TGateway).FullName, strMethod,
				Uri.EscapeDataString(strParameterName), Uri.EscapeDataString(strParameterValue));
		}
	}
}

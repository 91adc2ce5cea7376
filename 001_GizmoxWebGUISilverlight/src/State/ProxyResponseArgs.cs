/*
 * Event arguments carrying an XmlReader response, whose setter lets a handler replace the reader
 * after construction.
 */
using System;
using System.Xml;

namespace Gizmox.WebGUI.Silverlight.State
{
	internal class ProxyResponseArgs : EventArgs
	{
		private XmlReader mobjResponse = null;

		public ProxyResponseArgs(XmlReader objResponse)
		{
			mobjResponse = objResponse;
		}

		public XmlReader Response
		{
			get
			{
				return mobjResponse;
			}
			set
			{
				mobjResponse = value;
			}
		}
	}
}

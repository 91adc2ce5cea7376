/*
 * Analytics derives from Vista and adds no members of its own, so all of its behavior comes from
 * Vista and the classes above it.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Common.Resources;

namespace Gizmox.WebGUI.Forms.Themes
{
    public class Analytics : Vista
	{
		#region Component Designer generated code

        /// <summary>
        /// This method is empty, so calling it changes nothing.
        /// </summary>
        private void InitializeComponent()
        {
		}
		#endregion
        public Analytics()
        {
            //the method required to support the Designer.
            InitializeComponent();
        }
	}
}

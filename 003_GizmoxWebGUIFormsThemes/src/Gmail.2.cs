/*
 * Gmail is a Vista subclass whose own setup method is empty, so all of its behavior comes from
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
    public class Gmail : Vista
	{
		#region Component Designer generated code
		
        /// <summary>
        /// Because this method is private, it runs only from this class's constructor.
        /// </summary>
        private void InitializeComponent()
        {
		}
		#endregion
        public Gmail()
        {
            //the method required to support the Designer.
            InitializeComponent();
        }
	}
}

/*
 * iOS7 derives from LiveOffice, not from iOS, so it inherits through Android and Vista.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Common.Resources;


namespace Gizmox.WebGUI.Forms.Themes
{
    public class iOS7 : LiveOffice
    {
        #region Component Designer generated code

        /// <summary>
        /// This method contains nothing, so iOS7 adds no setup of its own.
        /// </summary>
        private void InitializeComponent()
		{
		}
		#endregion
        public iOS7()
        {
            //the method required to support the Designer.
            InitializeComponent();
        }
    }
}

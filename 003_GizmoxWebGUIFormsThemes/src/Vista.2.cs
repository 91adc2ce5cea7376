/*
 * Vista derives from Theme and is the base, directly or through Android, LiveOffice or iOS, of
 * every other theme class here.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Common.Resources;


namespace Gizmox.WebGUI.Forms.Themes
{
    public class Vista : Theme
	{
        #region Component Designer generated code
		
        private void InitializeComponent()
        {
		}
		#endregion
        /// <summary>
        /// This constructor runs for every subclass instance, before that subclass's own
        /// constructor.
        /// </summary>
        public Vista()
        {
            //the method required to support the Designer.
            InitializeComponent();
        }
	}
}

/*
 * AndroidMobile extends Android with no added behavior, and its constructor runs after the Vista
 * and Android constructors.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Common.Resources;


namespace Gizmox.WebGUI.Forms.Themes
{
    public class AndroidMobile : Android
    {
        public AndroidMobile()
        {
            // This calls this class's own empty method, not the one in Android.
            InitializeComponent();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
		}
		#endregion
    }
}

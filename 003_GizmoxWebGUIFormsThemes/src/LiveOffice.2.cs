/*
 * LiveOffice derives from Android and adds nothing of its own, and both Default and iOS7 derive
 * from it.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Common.Resources;


namespace Gizmox.WebGUI.Forms.Themes
{
    public class LiveOffice : Android
    {
        #region Component Designer generated code

        /// <summary>
        /// This method is empty, so removing its call would not change behavior.
        /// </summary>
        private void InitializeComponent()
		{
		}
		#endregion
        public LiveOffice()
        {
            //the method required to support the Designer.
            InitializeComponent();
        }
    }
}

/*
 * FaceBook derives from Vista and adds nothing beyond an empty setup method, which its constructor
 * calls.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Common.Resources;


namespace Gizmox.WebGUI.Forms.Themes
{
    public class FaceBook : Vista
    {
        #region Component Designer generated code
		
        private void InitializeComponent()
		{
		}
		#endregion
        /// <summary>
        /// Vista's constructor has already run by the time this body starts.
        /// </summary>
        public FaceBook()
        {
            //the method required to support the Designer.
            InitializeComponent();
        }
	}
}

/*
 * iOS6Mobile derives from iOS, so creating one runs the Vista and iOS constructors before its own.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Common.Resources;


namespace Gizmox.WebGUI.Forms.Themes
{
    public class iOS6Mobile : iOS
    {
        #region Component Designer generated code

        /// <summary>
        /// This method is empty and private, so it does not replace the method in iOS.
        /// </summary>
        private void InitializeComponent()
		{
		}
		#endregion
        public iOS6Mobile()
        {
            //the method required to support the Designer.
            InitializeComponent();
        }
    }
}

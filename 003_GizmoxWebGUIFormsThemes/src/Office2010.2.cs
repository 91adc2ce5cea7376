/*
 * Office2010 is a direct Vista subclass with an empty setup method that its constructor calls.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Common.Resources;


namespace Gizmox.WebGUI.Forms.Themes
{
    public class Office2010 : Vista
    {
        #region Component Designer generated code
		
        /// <summary>
        /// This method has no statements, so the class behaves exactly like Vista.
        /// </summary>
        private void InitializeComponent()
        {
		}		
		#endregion
        public Office2010()
        {
            //the method required to support the Designer.
            InitializeComponent();
        }
	}
}

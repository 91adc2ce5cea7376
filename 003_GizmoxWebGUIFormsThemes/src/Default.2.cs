/*
 * Default is a LiveOffice with an empty constructor, so only the inherited constructor chain does
 * any setup.
 */
using System.Windows.Forms;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Common.Resources;


namespace Gizmox.WebGUI.Forms.Themes
{
    public class Default : LiveOffice
    {
        public Default()
        {
        }
    }
}

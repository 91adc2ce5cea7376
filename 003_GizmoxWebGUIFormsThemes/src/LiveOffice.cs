/*
 * A theme that inherits everything from Android and adds nothing of its own; Default and iOS7
 * derive from it.
 */
#region Imports

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Forms.Themes;

using Size = Gizmox.WebGUI.Common.Resources.Size;
using ImageResourceHandle = Gizmox.WebGUI.Common.Resources.ImageResourceHandle;

#endregion

namespace Gizmox.WebGUI.Forms.Themes
{
	public class LiveOffice : Android
	{
		#region Private

		private void InitializeComponent()
		{
		}

		#endregion
        #region C'Tor / D'Tor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:LiveOffice"/> class.
        /// </summary>
        public LiveOffice()
        {
            // Calls only this class's empty private method, since it is private and hides the
            // same-named ones; the Vista and Android constructors have already run their own.
            this.InitializeComponent();
        }

        #endregion
    }
}

namespace Gizmox.WebGUI.Forms.Themes
{
    #region Imports

	using Gizmox.WebGUI.Common;
	using Gizmox.WebGUI.Forms.Skins;

    using Size = Gizmox.WebGUI.Common.Resources.Size;
    using ImageResourceHandle = Gizmox.WebGUI.Common.Resources.ImageResourceHandle;

    #endregion

    /// <summary>
    /// Represents a iOS7 theme.
    /// </summary>
    public class iOS7 : LiveOffice
    {
        /// <summary>
        /// This is private and separate from LiveOffice's method. Its body is empty, so iOS7 adds
        /// no settings.
        /// </summary>
        private void InitializeComponent()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:iOS7"/> class.
        /// </summary>
        public iOS7()
        {
            // The chain runs Vista, Android, LiveOffice, then iOS7. This derives from LiveOffice
            // rather than iOS.
            this.InitializeComponent();
        }
    }
}

namespace Gizmox.WebGUI.Forms.Themes
{
    #region Imports

	using Gizmox.WebGUI.Common;
	using Gizmox.WebGUI.Forms.Skins;

    using Size = Gizmox.WebGUI.Common.Resources.Size;
    using ImageResourceHandle = Gizmox.WebGUI.Common.Resources.ImageResourceHandle;

    #endregion

    /// <summary>
    /// Represents a AndroidMobile theme.
    /// </summary>
    public class AndroidMobile : Android
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:AndroidMobile"/> class. 
        /// </summary>
        public AndroidMobile()
        {
            // The Vista and Android constructors have already run their own initialisers. This
            // call runs only the AndroidMobile one, which is empty.
            this.InitializeComponent();
        }

        /// <summary>
        /// This is private and not virtual, so each level of the Vista, Android, AndroidMobile
        /// chain keeps a separate copy.
        /// </summary>
        private void InitializeComponent()
        {
        }
    }
}

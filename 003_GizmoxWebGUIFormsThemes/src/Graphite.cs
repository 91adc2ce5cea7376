namespace Gizmox.WebGUI.Forms.Themes
{
    #region Imports

	using Gizmox.WebGUI.Common;
	using Gizmox.WebGUI.Forms.Skins;

    using Size = Gizmox.WebGUI.Common.Resources.Size;
    using ImageResourceHandle = Gizmox.WebGUI.Common.Resources.ImageResourceHandle;

    #endregion

    /// <summary>
    /// Represents a Graphite theme.
    /// </summary>
    public class Graphite : Android
    {
        /// <summary>
        /// This is private and separate from Android's method. Graphite therefore inherits
        /// Android's look unchanged.
        /// </summary>
        private void InitializeComponent ()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Graphite"/> class.
        /// </summary>
        public Graphite()
        {
            // The Vista and Android constructors run before this. This call runs only the empty
            // Graphite initialiser.
            this.InitializeComponent();
        }
    }
}

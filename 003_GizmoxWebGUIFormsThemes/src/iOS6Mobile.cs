namespace Gizmox.WebGUI.Forms.Themes
{
    #region Imports

	using Gizmox.WebGUI.Common;
	using Gizmox.WebGUI.Forms.Skins;
    using Gizmox.WebGUI.Forms.Themes;

    using Size = Gizmox.WebGUI.Common.Resources.Size;
    using ImageResourceHandle = Gizmox.WebGUI.Common.Resources.ImageResourceHandle;

    #endregion

    /// <summary>
    /// Represents a iOS6Mobile theme.
    /// </summary>
    public class iOS6Mobile : iOS
    {
        /// <summary>
        /// This is private, so iOS cannot call it. It stays empty, and the look comes entirely from
        /// iOS and Vista.
        /// </summary>
        private void InitializeComponent()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:iOS6Mobile"/> class.
        /// </summary>
        public iOS6Mobile()
        {
            // The constructors run in the order Vista, iOS, then iOS6Mobile. Each one calls only
            // its own private initialiser.
            this.InitializeComponent();
        }
    }
}

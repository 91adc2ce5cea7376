namespace Gizmox.WebGUI.Forms.Themes
{
    #region Imports

	using Gizmox.WebGUI.Common;
	using Gizmox.WebGUI.Forms.Skins;

    using Size = Gizmox.WebGUI.Common.Resources.Size;
    using ImageResourceHandle = Gizmox.WebGUI.Common.Resources.ImageResourceHandle;

    #endregion

    /// <summary>
    /// Represents a Ios theme.
    /// </summary>
    public class iOS : Vista
    {
        /// <summary>
        /// This is private, so derived themes cannot override it. Changes here reach iOS6Mobile
        /// only through base construction.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:iOS"/> class. 
        /// </summary>
        public iOS()
        {
            // The Vista constructor runs before this one. Subclasses such as iOS6Mobile run their
            // own initialisers after it.
            this.InitializeComponent();
        }
    }
}

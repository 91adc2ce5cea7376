namespace Gizmox.WebGUI.Forms.Themes
{
    #region Imports

	using Gizmox.WebGUI.Common;
	using Gizmox.WebGUI.Forms.Skins;

    using Size = Gizmox.WebGUI.Common.Resources.Size;
    using ImageResourceHandle = Gizmox.WebGUI.Common.Resources.ImageResourceHandle;

    #endregion

    /// <summary>
    /// Represents a Android theme.
    /// </summary>
    public class Android : Vista
    {
        /// <summary>
        /// This is private and not virtual. Each subclass's method of the same name is a separate,
        /// unrelated method.
        /// </summary>
        private void InitializeComponent()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Android"/> class.
        /// </summary>
        public Android()
        {
            // The Vista constructor has run first. LiveOffice, Graphite and AndroidMobile all
            // construct this before their own initialisers run.
            this.InitializeComponent();
        }
    }
}

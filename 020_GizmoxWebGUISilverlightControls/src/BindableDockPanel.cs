namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// BindableDockPanel class.
    /// </summary>
	public partial class BindableDockPanel : BindablePanel
	{
		/// <summary>
		/// Empty static constructor.
		/// </summary>
		static BindableDockPanel()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableDockPanel"/> class.
        /// </summary>
		public BindableDockPanel()
		{
			// Selects the BindableDockPanel style rather than the one inherited from
			// BindablePanel.
			DefaultStyleKey = typeof(BindableDockPanel);
		}
	}
}

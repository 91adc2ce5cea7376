namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Adds no behaviour of its own to BindablePanel.
	/// </summary>
	public class BindableFlowPanel : BindablePanel
	{
        #region Ctor...

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableFlowPanel"/> class.
        /// </summary>
        public BindableFlowPanel()
        {
            
        }

		#endregion      
	}
}

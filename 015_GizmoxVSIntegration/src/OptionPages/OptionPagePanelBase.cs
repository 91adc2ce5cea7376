namespace Gizmox.VSIntegration.OptionPages
{
    using System.Windows.Forms;

    /// <summary>
    /// The control of an options page; it shows the page's values once the page is set.
    /// </summary>
    public class OptionPagePanelBase : UserControl
    {
        private OptionPageBase mobjOptionsPage = null;

        /// <summary>The options page whose values the panel shows and edits.</summary>
        public OptionPageBase OptionsPage
        {
            get { return mobjOptionsPage; }
            set
            {
                mobjOptionsPage = value;
                Bind();
            }
        }

        /// <summary>Fills the controls from the options page.</summary>
        protected virtual void Bind()
        {
        }
    }
}

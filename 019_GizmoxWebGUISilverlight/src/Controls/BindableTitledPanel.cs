using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Titled panel that takes all of its behaviour from BindableGroupBox.
    /// </summary>
    public class BindableTitledPanel : BindableGroupBox
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableTitledPanel"/> class.
        /// </summary>
        public BindableTitledPanel()
        {

        }
        #endregion Constructor
    }
}

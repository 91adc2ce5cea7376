using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Gizmox.WebGUI.Licensing.UI
{
    /// <summary>
    /// Opens the activation wizard for each of the license types it holds.
    /// </summary>
    public class ActivationHelper
    {
        #region Members.

        /// <summary>
        /// The licensed types to activate.
        /// </summary>
        private List<Type> mobjTypes = new List<Type>();

        /// <summary>
        /// The kind of license to activate.
        /// </summary>
        private ActivationType menmActivationType = ActivationType.Activate;

        #endregion

        #region Properties.

        /// <summary>
        /// Gets the licensed types to activate.
        /// </summary>
        public List<Type> Types
        {
            get { return mobjTypes; }
        }

        /// <summary>
        /// Gets or sets the kind of license to activate.
        /// </summary>
        public ActivationType ActivationType
        {
            get { return menmActivationType; }
            set { menmActivationType = value; }
        }

        #endregion

        #region Methods.

        /// <summary>
        /// Shows the activation wizard for each type in turn; a wizard that is cancelled ends the run.
        /// </summary>
        public void Show()
        {
            foreach (Type objType in mobjTypes)
            {
                using (ActivationWizard objWizard = new ActivationWizard(objType, menmActivationType == ActivationType.Evaluate))
                {
                    if (objWizard.ShowDialog() != DialogResult.OK)
                    {
                        break;
                    }
                }
            }
        }

        #endregion
    }
}

/*
 * Holds the package's general settings as six boolean flags and supplies the panel that edits
 * them. Every flag starts on except verbose logging. The base class gets its UI through
 * CreateOptionPagePanel, and the properties expose the stored values.
 */
namespace Gizmox.VSIntegration.OptionPages
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// The fixed Guid gives this page type a stable COM identity.
    /// </summary>
    [Guid("3CFE0C1A-126B-4ec0-B4D7-35AD8387EC91")]
    public class GeneralOptionPage : OptionPageBase
    {
        private bool mblnSilverlightPackagerEnabled = true;
        private bool mblnThemesTaskEnabled = true;
        private bool mblnValidateApplications = true;
        private bool mblnValidateControls = true;
        private bool mblnValidateDirectories = true;
        private bool mblnVerboseLogging = false;

        /// <summary>
        /// Visible asks designer serialization to include this property's value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool SilverlightPackagerEnabled
        {
            get { return mblnSilverlightPackagerEnabled; }
            set { mblnSilverlightPackagerEnabled = value; }
        }

        public bool ThemesTaskEnabled
        {
            get { return mblnThemesTaskEnabled; }
            set { mblnThemesTaskEnabled = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ValidateApplications
        {
            get { return mblnValidateApplications; }
            set { mblnValidateApplications = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ValidateControls
        {
            get { return mblnValidateControls; }
            set { mblnValidateControls = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool VerboseLogging
        {
            get { return mblnVerboseLogging; }
            set { mblnVerboseLogging = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ValidateDirectories
        {
            get { return mblnValidateDirectories; }
            set { mblnValidateDirectories = value; }
        }

        /// <summary>
        /// Overrides the base hook; each call returns a new GeneralOptionPagePanel rather than a
        /// cached one.
        /// </summary>
        protected override OptionPagePanelBase CreateOptionPagePanel()
        {
            return new GeneralOptionPagePanel();
        }
    }
}

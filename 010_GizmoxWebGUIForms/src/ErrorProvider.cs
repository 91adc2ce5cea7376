/*
 * Keeps the display options for error texts. Through SetError it writes each text onto the
 * control's own ErrorText, so the control holds its error and the provider keeps no list of the
 * controls it touched.
 */
using System;
using System.ComponentModel;
using Gizmox.WebGUI.Common.Resources;

namespace Gizmox.WebGUI.Forms
{
    /// <summary>
    /// Sets error texts on controls; the page shows each text beside its control.
    /// </summary>
    public class ErrorProvider : Component
    {
        #region Members

        /// <summary>
        /// The blink options and data binding fields are stored as given, with no range or null
        /// checks.
        /// </summary>
        private int mintBlinkRate = 250;
        private ErrorBlinkStyle menmBlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
        private string mstrDataMember = string.Empty;
        private object mobjDataSource = null;
        private IconResourceHandle mobjIcon = null;

        #endregion

        #region Ctor

        public ErrorProvider()
        {
        }

        /// <summary>
        /// Registers the provider with the container; a null container throws a
        /// NullReferenceException here.
        /// </summary>
        public ErrorProvider(IContainer objContainer)
        {
            objContainer.Add(this);
        }

        #endregion

        #region Properties

        public int BlinkRate
        {
            get { return mintBlinkRate; }
            set { mintBlinkRate = value; }
        }

        public ErrorBlinkStyle BlinkStyle
        {
            get { return menmBlinkStyle; }
            set { menmBlinkStyle = value; }
        }

        public string DataMember
        {
            get { return mstrDataMember; }
            set { mstrDataMember = value; }
        }

        public object DataSource
        {
            get { return mobjDataSource; }
            set { mobjDataSource = value; }
        }

        public IconResourceHandle Icon
        {
            get { return mobjIcon; }
            set { mobjIcon = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the control's error text; an empty text clears it.
        /// </summary>
        public void SetError(Control objControl, string strValue)
        {
            // Null is turned into an empty string, so SetError(box, null) and SetError(box, "")
            // both leave ErrorText as "". A null control throws.
            objControl.ErrorText = strValue == null ? string.Empty : strValue;
        }

        #endregion
    }
}

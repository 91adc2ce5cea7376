using System;
using System.Windows.Media;

namespace Gizmox.WebGUI.Silverlight.Communication.Convertors
{
    /// <summary>
    /// Summary description for CssConvertor.
    /// </summary>
    public class CssConvertor
    {
        private string mstrCssString;
        private string mstrCssStringLower;

        /// <summary>
        /// Constructs a new instance of the <see cref="CssConvertor"/> class.
        /// </summary>
        /// <param name="strCssString">The CSS string.</param>
        public CssConvertor(string strCssString)
        {
            mstrCssString = strCssString;
            // A lowercase copy is kept for case-insensitive lookup; the substrings returned still
            // come from the original text, so value case is preserved.
            mstrCssStringLower = strCssString.ToLower();
        }

        /// <summary>
        /// Gets the <see cref="System.String"/> with the specified CSS style name.
        /// </summary>
        private string this[string strCssProperty]
        {
            get
            {
                // Plain substring search: "background:" also matches inside a longer name such as
                // "xbackground:", and a space before the colon is not found.
                int intStartIndex = mstrCssStringLower.IndexOf(string.Format("{0}:", strCssProperty.ToLower()));
                if (intStartIndex > -1)
                {
                    int intEndIndex = mstrCssStringLower.IndexOf(';', intStartIndex);
                    if (intEndIndex > -1)
                    {
                        // The returned text starts at the property name and runs to the next
                        // semicolon, e.g. "Background:#fff;" gives "Background:#fff".
                        return mstrCssString.Substring(intStartIndex, intEndIndex - intStartIndex);
                    }
                    else
                    {
                        // With no closing semicolon, the value runs to the end of the string.
                        return mstrCssString.Substring(intStartIndex);
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the background.
        /// </summary>
        /// <value>The background.</value>
        public Brush Background
        {
            get
            {
                string strBackground = this["background"];
                // An absent background yields null, which leaves the brush unset instead of
                // producing a default colour.
                if (string.IsNullOrEmpty(strBackground))
                {
                    return null;
                }
                else
                {
                    // The whole "background:..." fragment, name included, is passed to
                    // ColorConvertor.FromHtml.
                    return new SolidColorBrush(ColorConvertor.FromHtml(strBackground));
                }
            }
        }

        //ToString methods
        #region ToStringMethods

        /// <summary>
        /// Converts CssBackground string to Background object
        /// </summary>
        /// <param name="strCss">CssBackground string.</param>
        /// <returns>Background</returns>
        public static Brush ToBackground(string strCss)
        {
            // A null CSS string throws in the constructor when ToLower is called on it.
            CssConvertor objCssConvertor = new CssConvertor(strCss);
            return objCssConvertor.Background;
        }

        #endregion

    }
}

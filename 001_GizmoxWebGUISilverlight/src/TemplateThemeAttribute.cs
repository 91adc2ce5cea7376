using System;

namespace Gizmox.WebGUI.Silverlight
{
    /// <summary>
    /// This type of attribute is applied to defaine a custom or default styles for control
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class TemplateThemeAttribute : Attribute
    {
        /// <summary>
        /// Holds an array of styles
        /// </summary>
        private string[] marrStyle;
        /// <summary>
        /// Constructs a new instance of this type
        /// </summary>
        /// <param name="arrStyles">An array of styles</param>
        public TemplateThemeAttribute(params string[] arrStyles)
        {
            // Stored as passed, without a copy; an empty array makes ThemeManager find no style
            // for the class.
            this.marrStyle = arrStyles;
        }

        /// <summary>
        /// Gets the style
        /// </summary>
        public string[] Styles 
        {
            // Names are tried in array order by ThemeManager.GetStyle, and the first that resolves
            // wins.
            get { return this.marrStyle; }
        }
    }
}

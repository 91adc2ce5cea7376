using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Security;
using Gizmox.WebGUI.Silverlight.Controls;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Silverlight
{
    /// <summary>
    /// Handles themes
    /// </summary>
    public class ThemeManager
    {
        /// <summary>
        /// Holds the dictionaries in nesting order.
        /// </summary>
        static private List<ResourceDictionary> mobjDictionaries = null;

        /// <summary>
        /// Holds the styles per type.
        /// </summary>
        static private Dictionary<Type, Style> mobjStyles = null;
        
        /// <summary>
        /// Holds the styles per name
        /// </summary>
        static private Dictionary<string, Style> mobjStylesByName = null;
        
        /// <summary>
        /// Initializes the static context of this type
        /// </summary>
        static ThemeManager()
        {
            mobjDictionaries = null;
            mobjStyles = null;
            mobjStylesByName = null;
            
            // Dictionaries are appended by Initialize; later ones override earlier ones on lookup.
            mobjDictionaries = new List<ResourceDictionary>();
            mobjStyles = new Dictionary<Type, Style>();
            mobjStylesByName = new Dictionary<string, Style>();
        }

        /// <summary>
        /// Initializes the global theme for the application 
        /// </summary>
        /// <param name="objThemeStream"></param>
        public static void Initialize(Stream objThemeStream)
        {
            // A null stream reaches XamlReader.Load with a null string, and non-dictionary XAML
            // yields null, which is still added to the list.
            ResourceDictionary objStyleDictionary = LoadFromXaml(objThemeStream);
            mobjDictionaries.Add(objStyleDictionary);
        }

        /// <summary>
        /// Sets the theme into the given style if the style was undefined
        /// </summary>
        /// <param name="objFrameworkElement">The style</param>
        /// <returns>The given framework element with the new theme applied</returns>
        public static FrameworkElement ApplyTheme(FrameworkElement objFrameworkElement)
        {
            // An explicit style is never replaced.
            if (objFrameworkElement.Style == null)
            {
                Style style = null;
                
                // Check if the styles was already loaded from the server.
                style = BindingManager.GetLastServerStyle();

                // Try to load default theme
                if (style == null)
                {
                    style = GetStyle(objFrameworkElement);
                }

                if (style != null)
                {
                    objFrameworkElement.Style = style;
                }
            }
            
            return objFrameworkElement;
        }

        /// <summary>
        /// Sets the theme into the given style if the style was undefined
        /// </summary>
        /// <param name="objFrameworkElement">The style</param>
        /// <param name="arrThemeNames">An array of theme names</param>
        /// <returns>The given framework element with the new theme applied</returns>
        public static FrameworkElement ApplyTheme(FrameworkElement objFrameworkElement, params string[] arrThemeNames)
        {
            if (objFrameworkElement.Style == null)
            {
                Style style = GetStyle(arrThemeNames);
                if (style != null)
                {
                    objFrameworkElement.Style = style;
                }
            }
            return objFrameworkElement;
        }

        /// <summary>
        /// Sets the theme into the given style if the style was undefined
        /// </summary>
        /// <param name="objFrameworkElementType">The style type</param>
        /// <returns>The given framework element with the new theme applied</returns>
        public static Style ApplyTheme(Type objFrameworkElementType)
        {
            // The result is cached per type, including null, so a dictionary added later is not
            // seen for types already looked up.
            if (mobjStyles.ContainsKey(objFrameworkElementType))
            {
                return mobjStyles[objFrameworkElementType];
            }
            else
            {
                Type type = objFrameworkElementType;
                Style objStyle = null;
                // Inherited attributes count, so a derived control uses its base class's theme
                // names unless it declares its own.
                object[] arrResult = type.GetCustomAttributes(typeof(TemplateThemeAttribute), true);
                if (arrResult.Length > 0)
                {
                    TemplateThemeAttribute objTemplateThemeAttribute = (TemplateThemeAttribute)arrResult[0];
                    objStyle = GetStyle(objTemplateThemeAttribute.Styles);
                }
                mobjStyles[objFrameworkElementType] = objStyle;
                return objStyle;
            }
        }

        /// <summary>
        /// Returns a new Style built from the attributes of the given object.
        /// </summary>
        /// <param name="objFrameworkElement">The FrameworkElement to inspect</param>
        /// <returns>A new Style</returns>
        [SecuritySafeCritical]
        static private Style GetStyle(FrameworkElement objFrameworkElement)
        {
            // Delegates to the per-type cache, so every instance of a type shares one Style
            // object.
            return ThemeManager.ApplyTheme(objFrameworkElement.GetType());
        }

        /// <summary>
        /// Returns a style by name.
        /// </summary>
        /// <param name="arrThemeTheme">style name to look for</param>
        /// <returns>A reference to the Style or null if not found</returns>
        public static Style GetStyle(string[] arrThemeTheme)
        {
            Style objStyle = null;
            foreach (string strStyle in arrThemeTheme)
            {
                objStyle = GetStyle(strStyle);
                if (objStyle != null)
                {
                    return objStyle;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Returns a style by name.
        /// </summary>
        /// <param name="strThemeTheme">style name to look for</param>
        /// <returns>A reference to the Style or null if not found</returns>
        public static Style GetStyle(string strThemeTheme)
        {
            if (mobjStylesByName.ContainsKey(strThemeTheme))
            {
                return mobjStylesByName[strThemeTheme];
            }
            else
            {
                // Searched from the last added dictionary back, so the newest theme wins.
                for (int intIndex = mobjDictionaries.Count - 1; intIndex >= 0; intIndex--)
                {
                    ResourceDictionary objStyleDictionary = mobjDictionaries[intIndex];
                    if (objStyleDictionary.Contains(strThemeTheme))
                    {
                        object objItem = objStyleDictionary[strThemeTheme];
                        Style objResult = objItem as Style;
                        // A resource with this key that is not a Style is skipped and older
                        // dictionaries are searched.
                        if (objResult != null)
                        {
                            mobjStylesByName[strThemeTheme] = objResult;
                            return objResult;
                        }
                    }
                }

                // Misses are cached as null too, so a name added later by Initialize is never
                // found.
                mobjStylesByName[strThemeTheme] = null;
                
                return null;
            }
        }

        /// <summary>
        /// Loads resource dictionaries from XAML.
        /// </summary>
        /// <param name="manifestResourceStream">data stream with XAML</param>
        /// <returns>a new dictionary with all the styles included</returns>
        private static ResourceDictionary LoadFromXaml(Stream manifestResourceStream)
        {
            string sXML = null;
            if (manifestResourceStream != null)
            {
                sXML = new StreamReader(manifestResourceStream).ReadToEnd();
                // The stream is closed here; the caller must not use it afterwards.
                manifestResourceStream.Close();
            }

            return XamlReader.Load(sXML) as ResourceDictionary;
        }
    }
}

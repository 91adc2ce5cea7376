/*
 * Answers whether an image exists as an embedded resource in this assembly and remembers each
 * answer by image name. Available formats the name into the resource path, e.g. "expand.gif"
 * becomes "Gizmox.WebGUI.Forms.KB.Engine.Images.expand.gif", and caches the result, including
 * misses. Clear forgets all answers, so the next lookup asks the assembly again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;


namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    internal class ImageResourceAvailabilityCache
    {

        private static Type mobjBaseType = null;

        private static Assembly mobjBaseAssembly = null;

        private const string mstrBaseResName = "Gizmox.WebGUI.Forms.KB.Engine.Images.{0}";

        /// <summary>
        /// The private instance exists so its constructor fills the static type and assembly; it is
        /// declared after those two fields, so their null initializers run first and do not
        /// overwrite what the constructor set.
        /// </summary>
        private static ImageResourceAvailabilityCache instance = new ImageResourceAvailabilityCache();

        private ImageResourceAvailabilityCache()
        {
            mobjBaseType = this.GetType();
            mobjBaseAssembly = mobjBaseType.Assembly;
        }

        private static Dictionary<string, bool> mobjCache = new Dictionary<string, bool>();

        public static bool Available(string strImage)
        {
            
            bool blnAvailable = false;
            if (mobjCache.ContainsKey(strImage))
            {
                blnAvailable = mobjCache[strImage];
            }
            else
            {
                mobjCache[strImage] = (mobjBaseAssembly.GetManifestResourceStream(string.Format(mstrBaseResName, strImage)) != null);
                blnAvailable = mobjCache[strImage];
            }
            return blnAvailable;
        }

        public static void Clear()
        {
            mobjCache.Clear();
        }
    }
}

using System;
using System.IO;
using System.Reflection;

namespace Gizmox.WebGUI.Server.Resources.Readers
{
    /// <summary>
    /// Represents a resource embedded in an assembly, named in full or without the assembly's
    /// name in front (e.g. "Skins.Button.png" in Gizmox.WebGUI.Forms).
    /// </summary>
    public class EmbededResource
    {
        #region Members

        private Assembly mobjAssembly;
        private string mstrResource;

        #endregion

        #region Ctor

        public EmbededResource(Assembly objAssembly, string strResource)
        {
            mobjAssembly = objAssembly;
            mstrResource = strResource;
            string strFullName = objAssembly == null ? null : objAssembly.GetName().Name + "." + strResource;
            if (objAssembly != null && objAssembly.GetManifestResourceInfo(strResource) == null && objAssembly.GetManifestResourceInfo(strFullName) != null)
            {
                mstrResource = strFullName;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether the assembly holds the resource.
        /// </summary>
        public bool IsValid
        {
            get { return mobjAssembly != null && mobjAssembly.GetManifestResourceInfo(mstrResource) != null; }
        }

        public Assembly Assembly
        {
            get { return mobjAssembly; }
        }

        /// <summary>
        /// Gets the resource's full name in its assembly.
        /// </summary>
        public string Resource
        {
            get { return mstrResource; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds a resource by its full name in the loaded assemblies; the result is not valid
        /// when none holds it.
        /// </summary>
        internal static EmbededResource Find(string strResource)
        {
            foreach (Assembly objAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!objAssembly.IsDynamic && objAssembly.GetManifestResourceInfo(strResource) != null)
                {
                    return new EmbededResource(objAssembly, strResource);
                }
            }
            return new EmbededResource(null, strResource);
        }

        /// <summary>
        /// Gets the resource's content.
        /// </summary>
        public virtual Stream ToStream()
        {
            return mobjAssembly.GetManifestResourceStream(mstrResource);
        }

        /// <summary>
        /// Writes the resource's content to a stream.
        /// </summary>
        public virtual void WriteToStream(Stream objOutputStream)
        {
            using (Stream objStream = ToStream())
            {
                objStream.CopyTo(objOutputStream);
            }
        }

        #endregion
    }
}

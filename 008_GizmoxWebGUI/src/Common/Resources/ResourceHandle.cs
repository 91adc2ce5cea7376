using System;

namespace Gizmox.WebGUI.Common.Resources
{
    /// <summary>
    /// A handle of a resource (image, icon, file) that the client requests from the server.
    /// </summary>
    [Serializable]
    public abstract class ResourceHandle
    {
        private string mstrFile = string.Empty;

        /// <summary>
        /// Gets or sets the resource's file name within its directory.
        /// </summary>
        public string File
        {
            get
            {
                return mstrFile;
            }
            set
            {
                mstrFile = value;
            }
        }

        /// <summary>
        /// Gets the code of the configured directory (WebGUI/Directories) that holds the file.
        /// </summary>
        public abstract string DirectoryCode { get; }
    }
}

namespace App
{
    using Gizmox.WebGUI.Hosting;
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    
    /// <summary>
    /// Class for setting a read only collection of HostedFile objects
    /// </summary>
    internal class PostedFileCollection : HostFileCollection
    {
        /// <summary>
        /// Storage of the posted files
        /// </summary>
        private NamedItemCollection<PostedFile> files;

        /// <summary>
        /// Initializes a new instance of the <see cref="PostedFileCollection"/> class. 
        /// This represents the http hosted files collection. 
        /// </summary>
        public PostedFileCollection()
        {
        }

        /// <summary>
        /// Gets all file keys
        /// </summary>
        public override string[] AllKeys
        {
            get
            {
                // Storage is created only by AddFile or Keys, so a request without uploads leaves
                // it null and every reader must handle that case.
                if (files != null)
                {
                    return files.AllKeys;
                }
      
                // A fresh empty array rather than null, so callers can loop over the keys without
                // a null check.
                return new string[]{};
            }
        }

        /// <summary>
        /// Copies file collection to an array
        /// </summary>
        /// <param name="dest">Array destination</param>
        /// <param name="index">Index at array</param>
        public override void CopyTo(Array dest, int index)
        {
            // With no storage there is nothing to copy, and the destination array is left
            // untouched.
            if (this.files != null)
            {
                this.files.CopyTo(dest, index);
            }
        }

        /// <summary>
        /// Gets the number of files in collection
        /// </summary>
        public override int Count
        {
            get
            {
                // Missing storage means no file was added, which counts as an empty collection.
                if (files != null)
                {
                    return files.Count;
                }
                else
                {
                    return 0;
                }
            }
        }
        
        /// <summary>
        /// Gets hosted file by key
        /// </summary>
        /// <param name="name">Key of hosted file</param>
        /// <returns>Returns the required host file</returns>
        public override HostPostedFile Get(string name)
        {
            if (files != null)
            {
                // Lookup goes through the case-insensitive comparer, so "File1" and "file1" find
                // the same entry.
                return files.Get(name);
            }
      
            // A missing storage gives null, the same result as an unknown key.
            return null;
        }

        /// <summary>
        /// Gets hosted file by index
        /// </summary>
        /// <param name="index">Index of hosted file</param>
        /// <returns>Returns the required host file</returns>
        public override HostPostedFile Get(int index)
        {
            if (this.files != null)
            {
                // With storage present, an index outside the range is left to the underlying
                // collection to reject.
                return this.files.Get(index);
            }

            // Without storage any index, even a negative one, gives null rather than an exception.
            return null;
        }

        /// <summary>
        /// Gets an enumerator for the current collection
        /// </summary>
        /// <returns>
        /// An enumerator for the current collection
        /// </returns>
        public override IEnumerator GetEnumerator()
        {
            if (this.files != null)
            {
                return this.files.GetEnumerator();
            }

            // An enumerator over an empty array keeps foreach working when no file was posted.
            return new string[0].GetEnumerator();
        }

        /// <summary>
        /// Gets file key using index
        /// </summary>
        /// <param name="index">File index</param>
        /// <returns>Returns the key at specific index</returns>
        public override string GetKey(int index)
        {
            if (this.files != null)
            {
                return this.files.GetKey(index);
            }

            return null;
        }

        /// <summary>
        /// Gets all files names
        /// </summary>
        public override NameObjectCollectionBase.KeysCollection Keys
        {
            get
            {
                // Keys returns a live keys view, so storage is created here rather than returning
                // null.
                this.EnsureStorage();

                return this.files.Keys;
            }
        }

        /// <summary>
        /// HttpPostedFile indexer
        /// </summary>
        /// <param name="index">File index</param>
        /// <returns>HttpPostedFile Instance</returns>
        public override HostPostedFile this[int index]
        {
            get
            {
                if (this.files != null)
                {
                    return this.files[index];
                }
      
                return null;
            }
        }

        /// <summary>
        /// HttpPostedFile indexer
        /// </summary>
        /// <param name="name">File name</param>
        /// <returns>HttpPostedFile Instance</returns>
        public override HostPostedFile this[string name]
        {
            get
            {
                if (this.files != null)
                {
                    // Same null-on-empty rule as the string Get overload.
                    return this.files[name];
                }

                return null;
            }
        }

        /// <summary> 
        /// Adds a file to the collection. 
        /// </summary> 
        /// <param name="strName">File name</param> 
        /// <param name="objPostedFile">File content</param>
        internal void AddFile(string strName, PostedFile objPostedFile)
        {
            // Storage must exist before the first add; this is the main place it gets created.
            EnsureStorage();
            // Adding a name that is already present, in any case, keeps both entries, and lookup
            // by name returns the first one.
            files.Add(strName, objPostedFile);
        }


        /// <summary>
        /// Creates the storage if it does not exist
        /// </summary>
        private void EnsureStorage()
        {
            if (this.files == null)
            {
                this.files = new NamedItemCollection<PostedFile>();
            }
        }
    }
}

namespace App
{
    using System;
    using System.Collections.Specialized;

    /// <summary> 
    /// Represents a class that wraps a collection of values with a table about keys. 
    /// </summary> 
    internal sealed class NamedItemCollection<T> : NameObjectCollectionBase
    {
        /// <summary> 
        /// Cached array of the collection values
        /// </summary> 
        private T[] values;

        /// <summary>
        /// Array of keys
        /// </summary>
        private string[] keys;

        /// <summary> 
        /// Initializes a new instance of the <see cref="NamedItemCollection{T}"/> class. 
        /// </summary> 
        internal NamedItemCollection()
            : base(ComparerSource.CaseInsensitiveInvariantKeyComparer)
        { 
        }

        /// <summary>
        /// Adds a new file entity
        /// </summary>
        /// <param name="key">File entity key</param>
        /// <param name="value">File entity value</param>
        internal void Add(string key, T value)
        {
            // Both cached arrays are dropped on every add so the next read rebuilds them with the
            // new entry included.
            this.values = null;
            this.keys = null;
            // When the base collection has been made read-only, the add throws, but only after the
            // caches have already been cleared.
            this.BaseAdd(key, value);
        }



        /// <summary>
        /// Copies the collection to a selected array
        /// </summary>
        /// <param name="dest">Destination array</param>
        /// <param name="index">Destination index</param>
        public void CopyTo(Array dest, int index)
        {
            // The value array is built once and then reused until the next Add or Clear. For
            // example, three entries produce a three-element array.
            if (this.values == null)
            {
                int count = this.Count;
                values = new T[count];

                for (int i = 0; i < count; i++)
                {
                    values[i] = this.Get(i);
                }
            }

            // This check always passes because the block above has just filled the array.
            if (values != null)
            {
                // Copying needs room for Count items starting at index in dest, otherwise
                // Array.CopyTo throws.
                this.values.CopyTo(dest, index);
            }
        }

        /// <summary>
        /// Gets a file entity by index
        /// </summary>
        /// <param name="index">File entity index</param>
        /// <returns>Returns the file entity</returns>
        public T Get(int index)
        {
            // An index outside the range throws from the base collection instead of returning
            // null.
            return (T)this.BaseGet(index);
        }

        /// <summary>
        /// Gets a file entity by name
        /// </summary>
        /// <param name="name">File entity name</param>
        /// <returns>Returns the file entity</returns>
        public T Get(string name)
        {
            // An unknown name gives null from the base, and the cast gives default(T).
            return (T)this.BaseGet(name);
        }

        /// <summary>
        /// Gets a file entity key by index
        /// </summary>
        /// <param name="index">File entity index</param>
        /// <returns>Returns the file entity key</returns>
        public string GetKey(int index)
        {
            return this.BaseGetKey(index);
        }

        /// <summary>
        /// Gets all file keys
        /// </summary>
        public string[] AllKeys
        {
            get
            {
                if (keys == null)
                {
                    // The key array is cached, so every call hands back the same array until an
                    // Add or Clear resets it.
                    keys = this.BaseGetAllKeys();
                }

                return keys;
            }
        }

        /// <summary>
        /// File entity indexer
        /// </summary>
        /// <param name="name">File entity name</param>
        /// <returns>Returns the file entity</returns>
        public T this[string name]
        {
            get
            {
                return this.Get(name);
            }
        }

        /// <summary>
        /// File entity indexer
        /// </summary>
        /// <param name="index">File entity index</param>
        /// <returns>Returns the file entity</returns>
        public T this[int index]
        {
            get
            {
                return this.Get(index);
            }
        }

        /// <summary>
        /// Clears all of the collection data
        /// </summary>
        public void Clear()
        {
            // The caches are cleared together with the data so that no old values or keys survive.
            this.values = null;
            this.keys = null;
            this.BaseClear();
        }

        /// <summary>
        /// Make the collection read only
        /// </summary>
        internal void MakeReadOnly()
        {
            // Only BaseAdd, BaseClear and the other base mutators check this flag; they throw
            // while it is set.
            this.IsReadOnly = true;
        }

        /// <summary>
        /// Make the collection writable
        /// </summary>
        internal void MakeWritable()
        {
            this.IsReadOnly = false;
        }
    }
}

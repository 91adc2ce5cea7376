/*
 * Models the client packages listed in configuration. Each package wraps its XML node, reads its
 * name through the inherited attribute indexer, and copies its Assembly child elements into an
 * array when constructed. The nested collection is filled by Initialize from the packages section:
 * it records the section's primary attribute and builds one package per child element. Its
 * ICollection members forward to an internal ArrayList, and only Initialize adds entries, so
 * calling it twice would append the packages again.
 */
using System;
using System.Xml;
using System.Collections;

namespace Gizmox.WebGUI.Server.Silverlight.Configuration
{
    /// <summary>
    /// ClientPackage Class
    /// </summary>
    public class ClientPackage : ClientItem
    {
        private ClientAssembly[] m_objAssemblies;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClientPackage(XmlNode objNode)
            : base(objNode)
        {
            ArrayList objList = new ArrayList();

            // SelectNodes("Assembly") matches only direct child elements with that exact,
            // case-sensitive name; a package with none gets an empty array, not null.
            XmlNodeList objAssemblyNodeList = objNode.SelectNodes("Assembly");

            foreach (XmlNode objAssemblyNode in objAssemblyNodeList)
            {
                objList.Add(new ClientAssembly(objAssemblyNode));
            }

            // The typed ToArray overload returns Array, so the cast gives the ClientAssembly[] the
            // Assemblies property exposes.
            m_objAssemblies = (ClientAssembly[])(objList.ToArray(typeof(ClientAssembly)));
        }

        /// <summary>
        /// Assemblies
        /// </summary>
        public ClientAssembly[] Assemblies
        {
            get
            {
                return m_objAssemblies;
            }
        }

        /// <summary>
        /// Package Name
        /// </summary>
        /// <value></value>
        public string Name
        {
            get
            {
                return this["name"];
            }
        }

        /// <summary>
        /// Clients Collection
        /// </summary>
        public class ClientPackageCollection : ICollection
        {
            private ArrayList m_objList;
            private string m_strPrimaryPackage;

            /// <summary>
            /// Constructor
            /// </summary>
            internal ClientPackageCollection()
                : base()
            {
                m_objList = new ArrayList();
            }

            /// <summary>
            /// Initalizing the collection
            /// </summary>
            /// <param name="objPackagesNode"></param>
            internal void Initialize(XmlElement objPackagesNode)
            {
                if (objPackagesNode != null)
                {
                    // GetAttribute returns an empty string when primary is absent; PrimaryPackage
                    // is null only when the whole section is missing.
                    m_strPrimaryPackage = objPackagesNode.GetAttribute("primary");

                    foreach (XmlNode objNode in objPackagesNode.ChildNodes)
                    {
                        // ChildNodes also yields comments, whitespace and text; the as-cast keeps
                        // elements only, so every element, whatever its name, becomes a package.
                        XmlElement objElement = objNode as XmlElement;
                        if (objElement != null)
                        {
                            ClientPackage objClientPackage = new ClientPackage(objElement);
                            m_objList.Add(objClientPackage);
                        }
                    }
                }
            }
            #region ICollection Members

            /// <summary>
            /// Yields ClientPackage objects in document order as plain objects; callers such as the
            /// manifest writer cast them.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return m_objList.GetEnumerator();
            }

            public void CopyTo(Array array, int index)
            {
                m_objList.CopyTo(array, index);
            }

            public int Count
            {
                get { return m_objList.Count; }
            }

            public bool IsSynchronized
            {
                get { return m_objList.IsSynchronized; }
            }

            public object SyncRoot
            {
                get { return m_objList.SyncRoot; }
            }

            #endregion

            #region Properties

            public string PrimaryPackage
            {
                get { return m_strPrimaryPackage; }
            }

            #endregion
        }
    }
}

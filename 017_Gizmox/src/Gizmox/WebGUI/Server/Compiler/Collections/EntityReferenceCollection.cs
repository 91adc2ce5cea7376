/*
 * Keeps entity references in an ArrayList that it hands to the CompilerCollection base through
 * List. The collection either starts empty or is filled from the References of each ScopeResource
 * in a scope collection.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Gizmox.WebGUI.Server.Compiler.Sections;
using Gizmox.WebGUI.Server.Compiler.References;
using Gizmox.WebGUI.Server.Compiler.Definitions;
using Gizmox.WebGUI.Server.Compiler.Resources;

namespace Gizmox.WebGUI.Server.Compiler.Collections
{
    internal class EntityReferenceCollection : CompilerCollection
    {
        ArrayList m_objList;
        internal EntityReferenceCollection()
        {
            m_objList = new ArrayList();
        }
        /// <summary>
        /// Only scopes that are ScopeResource contribute. AddRange copies their references without
        /// the duplicate check that Add makes.
        /// </summary>
        internal EntityReferenceCollection(ScopeCollection objScopes)
        {
            m_objList = new ArrayList();
            foreach (Scope objScope in objScopes)
            {
                if (objScope is ScopeResource)
                {
                    m_objList.AddRange(((ScopeResource)objScope).References);
                }
            }
        }

        protected override ArrayList List
        {
            get { return m_objList; }
        }
        /// <summary>
        /// Contains is a linear search, so each reference is stored at most once.
        /// </summary>
        internal void Add(EntityReference objEntityReference)
        {
            if (!this.List.Contains(objEntityReference))
            {
                this.List.Add(objEntityReference);
            }
        }
    }
}

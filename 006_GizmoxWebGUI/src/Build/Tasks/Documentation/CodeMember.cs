/*
 * Base class for documented code members. It holds remarks, code text, an access level and a list
 * of references with no duplicates. SetProperty reads the "access" attribute: only the exact value
 * "private" gives Private, and any other value gives Public. Pop takes the Value of a CodeRemarks
 * child as the remarks. Subclasses can override FullCode and Extension; by default they return the
 * Code text and ".txt".
 */
using System;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    public abstract class CodeMember : CodeElement
    {
        protected CodeMember(string strName, int intCodeLine) :
            base(strName, intCodeLine)
        {
        }

        /// <summary>
        /// Stays null until a CodeRemarks child is popped or the internal setter assigns it.
        /// </summary>
        private string mstrRemarks = null;
        private string mstrCode = string.Empty;
        private List<CodeMemberReference> mobjReferences = new List<CodeMemberReference>();
        private CodeMemberAccess menmAccess = CodeMemberAccess.Public;
        /// <summary>
        /// The Contains check uses the list's equality test, so adding the same reference twice
        /// keeps one entry.
        /// </summary>
        internal void SetReference(CodeMemberReference objReference)
        {
            if (!mobjReferences.Contains(objReference))
            {
                mobjReferences.Add(objReference);
            }
        }

        public CodeMemberReference[] References
        {
            get
            {
                // Returns a new array, so callers cannot change the internal list through it.
                return mobjReferences.ToArray();
            }
        }

        protected override void SetProperty(string strName, string strValue)
        {
            // The base call runs first, so the base class still handles every property name,
            // including "access".
            base.SetProperty(strName, strValue);

            if (strName == "access")
            {
                if (strValue == "private")
                {
                    menmAccess = CodeMemberAccess.Private;
                }
                else
                {
                    menmAccess = CodeMemberAccess.Public;
                }
            }
        }

        public CodeMemberAccess Access
        {
            get { return menmAccess; }
            internal set { menmAccess = value; }
        }

        public string Remarks
        {
            get { return mstrRemarks; }
            internal set { mstrRemarks = value; }
        }

        public string Code
        {
            get { return mstrCode; }
            set { mstrCode = value; }
        }

        internal virtual string FullCode
        {
            get
            {
                return this.Code;
            }
        }

        internal virtual string Extension
        {
            get
            {
                return ".txt";
            }
        }

        internal override void Pop(CodeElement objCodeElement)
        {
            base.Pop(objCodeElement);

            // Children other than CodeRemarks leave the remarks as they are; a later remarks child
            // replaces an earlier one.
            CodeRemarks objRemarksElement = objCodeElement as CodeRemarks;

            if (objRemarksElement != null)
            {
                this.mstrRemarks = objRemarksElement.Value;
            }
        }
    }
}

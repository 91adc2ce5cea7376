/*
 * A child node that lists every property of one type, inherited ones included, both as child nodes
 * and as a properties table on its page. LoadNodes gets property descriptors for the type and each
 * of its base types, keeps the first descriptor found for each name, and wraps each one in a
 * CodeProjectTypePropertyNode whose parent is this node. The base Nodes getter then sorts them by
 * name. The node reports itself valid only when at least one property was found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    public class CodeProjectTypePropertiesNode : CodeProjectNode
    {
        private Type mobjType = null;

        public CodeProjectTypePropertiesNode(CodeProjectNode objParent, Type objType, IReflectorConsole objConsole, IReflectorStorage objStorage)
            :
            base(objParent, "Properties", objConsole, objStorage)
        {
            mobjType = objType;
        }

        internal override void WriteHTMLBodyAnchors(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            // The anchor target "PropertiesTable" matches the id that WriteHTMLBody gives to the
            // section.
            this.WriteHTMLAnchor(objWriter, "Properties", "PropertiesTable");
        }

        internal override string ImageName
        {
            get
            {
                return "Property.gif";
            }
        }

        /// <summary>
        /// Unlike the base version, this always writes the table, even when there are no
        /// properties.
        /// </summary>
        internal override void WriteHTMLBody(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            WriteHTMLTableHeader(objWriter, objCurrentNode, HTMLBodyNodesTitle, "PropertiesTable");
            WriteHTMLTableColumns(objWriter, 20, 300, 0);
            WriteHTMLTableTitles(objWriter, null,"Name", "Description");
            // The cast holds for the children built by LoadNodes, which creates only property
            // nodes.
            foreach (CodeProjectTypePropertyNode objNode in this.Nodes)
            {
                WriteHTMLTableCells(objWriter,
                    objNode.GetNodeImageHTML(objCurrentNode),
                      string.Format("<a href=\"{0}\">{1}</a>", objCurrentNode.GetRelativeUrl(objNode.ProjectFile), objNode.Name),
                     GetHTMLDocumentation(objNode));
             }
            WriteHTMLTableFooter(objWriter);
        }

        #region HTML
        /// <summary>
        /// Inherited properties get a link to the declaring type's page, found through the parent
        /// chain and made relative to this node's page.
        /// </summary>
        private string GetHTMLDocumentation(CodeProjectTypePropertyNode objPropertyNode)
        {
            string strDocumentation = this.GetHTMLTextOrMissingDocumentation(objPropertyNode.Description);
            if (objPropertyNode.IsInherited)
            {
                return string.Format("{0} (Inherited from <a href=\"{1}\">{2}</a>)", strDocumentation, GetRelativeUrl(GetTypeNodeLink(objPropertyNode.InheritedFrom)), objPropertyNode.InheritedFrom.Name);
            }
            else
            {
                return strDocumentation;
            }
        }
        #endregion //HTML

        #region Dump
        protected override string DumpName
        {
            get
            {
                return "properties";
            }
        }
        #endregion //Dump

        #region Loading//

        protected override CodeProjectNode[] LoadNodes()
        {
            List<CodeProjectNode> objItems = new List<CodeProjectNode>();
            foreach (PropertyDescriptor objItem in GetPropertyDescriptors(mobjType))
            {
                objItems.Add(new CodeProjectTypePropertyNode(this, mobjType, objItem, this.Console, this.Storage));
            }
            return objItems.ToArray();
        }



        /// <summary>
        /// Dictionary.Values has no defined order; the order shown comes from the sort in Nodes.
        /// </summary>
        private IEnumerable<PropertyDescriptor> GetPropertyDescriptors(Type objType)
        {
            Dictionary<string, PropertyDescriptor> objItems = new Dictionary<string, PropertyDescriptor>();

            LoadPropertyDescriptors(objType, objItems);

            return objItems.Values;
        }

        /// <summary>
        /// TypeDescriptor.GetProperties is called for each type up the BaseType chain. A name
        /// already present is not replaced, so the descriptor from the most derived type wins.
        /// </summary>
        private void LoadPropertyDescriptors(Type objType, Dictionary<string, PropertyDescriptor> objProperties)
        {
            foreach (PropertyDescriptor objProperty in TypeDescriptor.GetProperties(objType))
            {
                if (!objProperties.ContainsKey(objProperty.Name))
                {
                    objProperties[objProperty.Name] = objProperty;
                }
            }

            //load inherited//
            if (objType.BaseType != null)
            {
                // The recursion stops at a type whose BaseType is null, such as object.
                LoadPropertyDescriptors(objType.BaseType, objProperties);
            }
        }

        #endregion //Loading//

        #region Codecast

        /// <summary>
        /// True only when loading produced at least one property. Reading it triggers loading.
        /// </summary>
        internal override bool IsValid
        {
            get
            {
                return (this.Nodes.Length > 0);
            }
        }

        #endregion //Codecast

        #region Description//

        public override string Description
        {
            get
            {
                return "Properties exposed by this skin.";
            }
        }
        #endregion //Description//

        internal override int ProjectIcon
        {
            get
            {
                return 17; // Icon Type - Property //
            }
        }
        
        protected override string HTMLBodyNodesTitle
        {
            get
            {
                return ("Properties");
            }
        }
        
    }
}

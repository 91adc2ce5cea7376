/*
 * Method element for the documentation build. It collects parameter and return elements passed to
 * Push. Dump writes them as a "method" XML element with name and access attributes, then summary,
 * returns, each parameter and remarks, in that order. Empty summary, returns and remarks are left
 * out. Generated method files use the ".js" extension.
 */
using System.Xml;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    public class CodeMethod : CodeMember
    {
        /// <summary>
        /// The constructor sets this to an empty array, so Dump can loop over Parameters without a
        /// null check.
        /// </summary>
        private CodeParameter[] mobjParameters = null;
        /// <summary>
        /// Stays null until a CodeReturns element is pushed; Dump then skips the returns element.
        /// </summary>
        private string mstrReturns = null;

        internal CodeMethod(string strName, int intCodeLine) :
            base(strName, intCodeLine)
        {
            this.mobjParameters = new CodeParameter[0];
        }

        public CodeParameter[] Parameters
        {
            get { return mobjParameters; }
        }

        public string Returns
        {
            get { return mstrReturns; }
        }
        
        /// <summary>
        /// Does not call the base Push. Elements that are neither a parameter nor returns have no
        /// effect here.
        /// </summary>
        internal override void Push(CodeElement objCodeElement)
        {
            CodeParameter objParameterElement = objCodeElement as CodeParameter;
            List<CodeParameter> objParameters = null;

            if (objParameterElement != null)
            {
                // Rebuilds the array on each parameter: with two parameters, a third push copies
                // all into a list, appends, and stores a new three-element array in push order.
                objParameters = new List<CodeParameter>(mobjParameters);
                objParameters.Add(objParameterElement);
                mobjParameters = objParameters.ToArray();
            }

            CodeReturns objReturnsElement = objCodeElement as CodeReturns;

            if (objReturnsElement != null)
            {
                // A later CodeReturns element overwrites the earlier value.
                this.mstrReturns = objReturnsElement.Value;
            }
        }

        internal override string Extension
        {
            get
            {
                return ".js";
            }
        }

        /// <summary>
        /// Summary, returns, parameter and remarks parts are accepted here; the base class decides
        /// every other part.
        /// </summary>
        internal override bool IsSupported(CodeElementPart enmPart)
        {
            switch (enmPart)
            {
                case CodeElementPart.Summary:
                case CodeElementPart.Returns:
                case CodeElementPart.Parameter:
                case CodeElementPart.Remarks:

                    return true;

                default:

                    return base.IsSupported(enmPart);
            }
        }

        internal override void Dump(XmlTextWriter objWriter)
        {
            objWriter.WriteStartElement("method");
            objWriter.WriteAttributeString("name", this.Name);
            // The enum's ToString gives the member name, for example "Public" or "Private".
            objWriter.WriteAttributeString("access", this.Access.ToString());

            if (!string.IsNullOrEmpty(this.Description))
            {
                objWriter.WriteStartElement("summary");
                objWriter.WriteString(this.Description);
                objWriter.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(this.Returns))
            {
                objWriter.WriteStartElement("returns");
                objWriter.WriteString(this.Returns);
                objWriter.WriteEndElement();
            }

            // Parameters are written in the order they were pushed, each by its own Dump.
            foreach (CodeParameter objParameter in this.Parameters)
            {
                objParameter.Dump(objWriter);
            }

            if (!string.IsNullOrEmpty(this.Remarks))
            {
                objWriter.WriteStartElement("remarks");
                objWriter.WriteString(this.Remarks);
                objWriter.WriteEndElement();
            }

            // Closes the "method" element; each parameter's Dump must close the elements it opens
            // for this to end the right one.
            objWriter.WriteEndElement();
        }
    }
}

#define TRACE
using System.IO;
using Gizmox.WebGUI.Common.Tokens.Xml;

namespace Gizmox.WebGUI.Common.Tokens.Xslt
{
    /// <summary>
    /// XML content reader for XSLT, where formatted references are always switched on.
    /// </summary>
    public class XsltContentTokenReader : XmlContentTokenReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XsltContentTokenReader"/> class.
        /// </summary>
        /// <param name="objTokenContext">The context of the tokenization process.</param>
        /// <param name="objSource">The source.</param>
        public XsltContentTokenReader(TokenContext objTokenContext, TextReader objSource) : base(objTokenContext, objSource)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XsltContentTokenReader"/> class.
        /// </summary>
        /// <param name="objTokenContext">The context of the tokenization process.</param>
        /// <param name="objSource">The source.</param>
        public XsltContentTokenReader(TokenContext objTokenContext, Stream objSource) : base(objTokenContext, objSource)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XsltContentTokenReader"/> class.
        /// </summary>
        /// <param name="objTokenContext">The context of the tokenization process.</param>
        /// <param name="objSource">The source.</param>
        public XsltContentTokenReader(TokenContext objTokenContext, string objSource) : base(objTokenContext, objSource)
        {
        }

        /// <summary>
        /// Gets or sets a value indication if formated references are enabled.
        /// </summary>
        internal override bool FormatedReferencesEnabled
        {
            // Always true for XSLT content, whatever is assigned.
            get
            {
                return true;
            }
            // Assignments are ignored on purpose, so the setting can never be turned off for XSLT.
            set
            {
            }
        }
    }
}

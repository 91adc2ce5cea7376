using System.IO;

namespace Gizmox.WebGUI.Common.Tokens.Xml
{
	/// <summary>
	/// Reads the content between XML tags: plain text, or, when formated references are enabled,
	/// text with the run time place holders.
	/// </summary>
	public class XmlContentTokenReader : TokenReader
	{
		private bool mblnFormatedReferencesEnabled = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlContentTokenReader"/> class.
		/// </summary>
		/// <param name="objTokenContext">The context of the tokenization process.</param>
		/// <param name="objSource">The source.</param>
		public XmlContentTokenReader(TokenContext objTokenContext, TextReader objSource) : base(objTokenContext, objSource)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlContentTokenReader"/> class.
		/// </summary>
		public XmlContentTokenReader(TokenContext objTokenContext, Stream objSource) : this(objTokenContext, new StreamReader(objSource))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlContentTokenReader"/> class.
		/// </summary>
		public XmlContentTokenReader(TokenContext objTokenContext, string objSource) : this(objTokenContext, new StringReader(objSource))
		{
		}

		/// <summary>
		/// Gets or sets a value indication if formated references ([Skin.Name] and the like) are read.
		/// </summary>
		internal virtual bool FormatedReferencesEnabled
		{
			get { return mblnFormatedReferencesEnabled; }
			set { mblnFormatedReferencesEnabled = value; }
		}

		/// <summary>
		/// Reads the next tokens.
		/// </summary>
		protected override void ReadTokens()
		{
			if (this.FormatedReferencesEnabled)
			{
				base.ReadTokens();
			}
			else
			{
				Add(TokenType.Text, NextWhile(delegate(char chr) { return true; }));
			}
		}
	}
}

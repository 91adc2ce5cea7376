/*
 * Writes the Silverlight form of the client manifest as XML with short element and attribute
 * names. For each control type that has a tag, it writes one TG element per Silverlight control
 * mapping; the attribute and content hooks are overridden to write nothing. The sections part
 * lists every configured theme with its Silverlight assembly, then every configured package with
 * its assemblies, taken from the shared client configuration.
 */
using System;
using System.Xml;
using System.Web;
using System.Xml.Serialization;

using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Server.Configuration;
using Gizmox.WebGUI.Server.Silverlight.Configuration;
using Gizmox.WebGUI.Server.Interfaces;

namespace Gizmox.WebGUI.Server.Silverlight
{
    internal class Manifest : global::Gizmox.WebGUI.Server.Manifest
    {
        private ClientConfig m_objClientConfig;

        public Manifest(Server.Context objContext)
            : base(objContext)
        {
        }


        protected override void WriteManifestControl(Type objControlType, XmlTextWriter objXmlWriter)
        {
            // Control types without a tag give null and are left out of the manifest.
            string strName = Metadata.GetTag(objControlType, false);
            if (strName != null)
            {
                MetadataControl[] objMetadataControls = Metadata.GetSilverlightControls(objControlType);
                
                // A type with several mappings gets several TG elements with the same N but
                // different style S and mapped type MAP; an empty array writes nothing for it.
                foreach (MetadataControl objMetadataControl in objMetadataControls)
                {
                    objXmlWriter.WriteStartElement("TG");
                    objXmlWriter.WriteAttributeString("N", strName);
                    objXmlWriter.WriteAttributeString("S", objMetadataControl.Style);
                    objXmlWriter.WriteAttributeString("MAP", objMetadataControl.Type);
                    // Both hooks are empty overrides here, so each TG carries only N, S and MAP.
                    this.WriteManifestAttributes(objControlType, objXmlWriter);
                    this.WriteManifestContent(objControlType, objXmlWriter);
                    objXmlWriter.WriteEndElement();
                }
            }
        }

        protected override void WriteManifestAttributes(Type objControlType, XmlTextWriter objXmlWriter)
        {
        }

        protected override void WriteManifestContent(Type objControlType, XmlTextWriter objXmlWriter)
        {
        }

        /// <summary>
        /// Output shape: &lt;THMS&gt;&lt;THM N ASM/&gt;…&lt;/THMS&gt;&lt;PCKS&gt;&lt;PCK
        /// N&gt;&lt;ASM N/&gt;…&lt;/PCK&gt;…&lt;/PCKS&gt;; both wrapper elements are written even
        /// with no themes or packages.
        /// </summary>
        protected override void WriteManifestSections(XmlTextWriter objXmlWriter)
        {
            objXmlWriter.WriteStartElement("THMS");
            foreach (Theme objTheme in Context.Config.Themes)
            {
                objXmlWriter.WriteStartElement("THM");
                objXmlWriter.WriteAttributeString("N", objTheme.Name);
                // Writes the full attribute value, version details included, unlike
                // ClientConfig.GetThemeAssembly, which keeps only the text before the first comma.
                objXmlWriter.WriteAttributeString("ASM",objTheme["SilverlightAssembly"]);
                objXmlWriter.WriteEndElement();
            }

            objXmlWriter.WriteEndElement();

            objXmlWriter.WriteStartElement("PCKS");
            foreach (ClientPackage objPackage in ClientConfig.Packages)
            {
                objXmlWriter.WriteStartElement("PCK");
                objXmlWriter.WriteAttributeString("N", objPackage.Name);
                // A package with no Assembly children gives an empty PCK element.
                foreach (ClientAssembly asm in objPackage.Assemblies)
                {
                    objXmlWriter.WriteStartElement("ASM");
                    objXmlWriter.WriteAttributeString("N",asm.Name);
                    objXmlWriter.WriteEndElement();    

                }
                objXmlWriter.WriteEndElement();
            }
            objXmlWriter.WriteEndElement();

        }

        /// <summary>
        /// Cached on first use from the same shared instance the Context uses.
        /// </summary>
        private ClientConfig ClientConfig
        {
            get
            {
                if (m_objClientConfig == null)
                {
                    m_objClientConfig = ClientConfig.GetInstance();
                }
                return m_objClientConfig;
            }
        }

    }
}

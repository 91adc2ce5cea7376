/*
 * Holds a directory's code and path, read from and written to the Code and Path attributes of a
 * Directory XML element, and treats four fixed codes as system directories.
 */
using System;
using System.Xml;
using System.Management;

namespace Gizmox.VSIntegration
{
    public class ConfigDirectoryData : ConfigDataElement
    {
        private String mstrCode;
        private String mstrPath;

        public String Code
        {
            get
            {
                return mstrCode;
            }
            set
            {
                mstrCode = value;
            }
        }

        public String Path
        {
            get
            {
                return mstrPath;
            }
            set
            {
                mstrPath = value;
            }
        }

        public bool IsSystem
        {
            get
            {
                // The comparison is exact and case-sensitive, so "Images" counts as a system
                // directory but "images" or a null code does not.
                return (this.mstrCode == "Images" || this.mstrCode == "Icons" || this.mstrCode == "Data" || this.mstrCode == "Generated");
            }
        }

        protected override string ElementName
        {
            get { return "Directory"; }
        }

        protected override void Save(XmlElement objElement)
        {
            objElement.SetAttribute("Code", this.Code);
            objElement.SetAttribute("Path", this.Path);
        }

        protected override void Load(XmlElement objElement)
        {
            // XmlElement.GetAttribute returns an empty string for a missing attribute, so after
            // Load neither Code nor Path is null.
            this.Code = objElement.GetAttribute("Code");
            this.Path = objElement.GetAttribute("Path");
        }
    }
}

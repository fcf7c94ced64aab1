using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace ZalveLia.MLConverter.Mapping
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class WrapperFile
    {
        private string fileNameField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
            }
        }

        [XmlIgnore()]
        public string FolderPathLocation { private get; set; }

        public string GetFileName()
        {
            string fileName = string.Empty;
            if (!string.IsNullOrEmpty(FileName))
            {
                if (string.IsNullOrEmpty(FolderPathLocation) || File.Exists(FileName))
                {
                    fileName = FileName;
                }
                else
                {
                    fileName = Path.Combine(FolderPathLocation, FileName);
                }
            }
            return fileName;
        }
    }
}

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZalveLia.MLConverter.Mapping
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class InstructionMappingMicroLogixCCWVersionDefinedWords
    {
        private InstructionMappingMicroLogixCCWVersionDefinedWordsDefinedWord[] definedWordField;

        private string versionField;

        /// <remarks/>
        [XmlElementAttribute("DefinedWord", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InstructionMappingMicroLogixCCWVersionDefinedWordsDefinedWord[] DefinedWord
        {
            get
            {
                return this.definedWordField;
            }
            set
            {
                this.definedWordField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }
}

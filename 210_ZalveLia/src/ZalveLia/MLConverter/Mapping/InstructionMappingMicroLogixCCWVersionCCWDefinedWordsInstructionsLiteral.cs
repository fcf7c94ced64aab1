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
    public class InstructionMappingMicroLogixCCWVersionCCWDefinedWordsInstructionsLiteral
    {
        private string microLogixValueField;

        private string cCWDefinedWordField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MicroLogixValue
        {
            get
            {
                return this.microLogixValueField;
            }
            set
            {
                this.microLogixValueField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string CCWDefinedWord
        {
            get
            {
                return this.cCWDefinedWordField;
            }
            set
            {
                this.cCWDefinedWordField = value;
            }
        }
    }
}

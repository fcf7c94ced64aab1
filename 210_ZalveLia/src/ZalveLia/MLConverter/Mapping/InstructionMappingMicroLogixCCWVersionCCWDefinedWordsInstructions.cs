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
    public class InstructionMappingMicroLogixCCWVersionCCWDefinedWordsInstructions
    {
        private InstructionMappingMicroLogixCCWVersionCCWDefinedWordsInstructionsLiteral[] literalField;

        private string microLogixInstructionNameField;

        /// <remarks/>
        [XmlElementAttribute("Literal", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InstructionMappingMicroLogixCCWVersionCCWDefinedWordsInstructionsLiteral[] Literal
        {
            get
            {
                return this.literalField;
            }
            set
            {
                this.literalField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MicroLogixInstructionName
        {
            get
            {
                return this.microLogixInstructionNameField;
            }
            set
            {
                this.microLogixInstructionNameField = value;
            }
        }
    }
}

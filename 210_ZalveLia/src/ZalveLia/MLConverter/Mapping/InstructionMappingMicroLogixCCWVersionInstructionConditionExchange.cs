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
    public class InstructionMappingMicroLogixCCWVersionInstructionConditionExchange
    {
        private WrapperFile fileField;

        private WrapperFile[] dependencyFilesField;

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public WrapperFile File
        {
            get
            {
                return this.fileField;
            }
            set
            {
                this.fileField = value;
            }
        }

        /// <remarks/>
        [XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("DependencyFile", typeof(WrapperFile), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public WrapperFile[] DependencyFiles
        {
            get
            {
                return this.dependencyFilesField;
            }
            set
            {
                this.dependencyFilesField = value;
            }
        }
    }
}

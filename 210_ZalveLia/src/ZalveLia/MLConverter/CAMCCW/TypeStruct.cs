namespace ZalveLia.MLConverter.CAMCCW {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Value of the DataTypes Union
    ///        A structure type shall be declared as a Data Structure and it shall be
    ///        declared prior to its use. A structure is a user defined type that may
    ///        contain multiple data elements stored under a common name (identifier)
    ///        and processed as a whole.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ProjectDataTypesDataTypeStruct {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Variable", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectDataTypesDataTypeStructVariable[] Variable;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FieldOrder;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Order;
        
        public ProjectDataTypesDataTypeStruct() {
            this.Order = "1";
            this.FieldOrder = "0";
        }
    }
    
    /// <summary>
    /// XML Schema element for a variable
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Diagnostics.DebuggerDisplayAttribute("{Name} - {DataType}")]
    public partial class Variable {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Dimension", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Dimension[] Dimension;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DataType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InitialValue;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Comment;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Address;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Modifier;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Kind;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Alias;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AccessRights;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StringSize;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Direction;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RetainFlags;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CommentFields;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Attributes;

        /// <summary>
        /// #182162 - CAM 6.0 - Discrepancy between CSV Import/Export and PLC Runtime
        /// Adds support to import/export of Global Variable GroupName.
        /// </summary>
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GroupName;
    }
}

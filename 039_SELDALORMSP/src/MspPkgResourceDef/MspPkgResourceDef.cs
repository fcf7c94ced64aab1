namespace SELDALOR.MSP.MspPkgResourceDef {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="XamlConfigResourceDef")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="XamlConfigResourceDef", IsNullable=false)]
    public partial class MspPkgResource {
        private MspPkgResourceStrings stringsField;
        
        private string versionField;
        
        public MspPkgResourceStrings Strings {
            get {
                return this.stringsField;
            }
            set {
                this.stringsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="XamlConfigResourceDef")]
    public partial class MspPkgResourceStrings {
        private MspPkgResourceStringsString[] stringField;

        [System.Xml.Serialization.XmlElementAttribute("String")]
        public MspPkgResourceStringsString[] String {
            get {
                return this.stringField;
            }
            set {
                this.stringField = value;
            }
        }
        
        private string lCIDField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LCID {
            get {
                return this.lCIDField;
            }
            set {
                this.lCIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="XamlConfigResourceDef")]
    public partial class MspPkgResourceStringsString {
        private string textField;
        
        private string idField;
        
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="XamlConfigResourceDef")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="XamlConfigResourceDef", IsNullable=false)]
    public partial class MspPkgResDataSet {
        
        private MspPkgResource[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("MspPkgResource")]
        public MspPkgResource[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}

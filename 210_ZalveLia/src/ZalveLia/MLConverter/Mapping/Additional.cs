using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZalveLia.MLConverter.Mapping
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class Additional
    {
        private string _name;
        /// <remarks/>
        [XmlIgnore]
        public string Name
        {
            get
            {
                if (_name == null)
                {
                    if (Exchange == null || Exchange.File == null)
                    {
                        _name = Rule;
                    }
                    else
                    {
                        var pou = ZalveLia.MLConverter.CAMCCW.Pou.Load(Exchange.File.GetFileName());
                        _name = pou.Name;
                    }
                }

                return _name;
            }
        }

        private string applyField;
        
        private string ruleField;

        private InstructionMappingMicroLogixCCWVersionInstructionConditionExchange exchangeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Apply
        {
            get
            {
                return this.applyField;
            }
            set
            {
                this.applyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Rule
        {
            get
            {
                return this.ruleField;
            }
            set
            {
                this.ruleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InstructionMappingMicroLogixCCWVersionInstructionConditionExchange Exchange
        {
            get
            {
                return this.exchangeField;
            }
            set
            {
                this.exchangeField = value;
            }
        }
    }
}

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using ZalveLia.MLConverter.CAMCCW;

namespace ZalveLia.MLConverter.Mapping
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Condition
    {
        private string _name;

        private InstructionMappingMicroLogixCCWVersionInstructionConditionExchange exchangeField;

        private Clause[] clausesField;

        private Additional[] additionalsField;

        private string ruleField;

        public Condition()
        {
            NumberOfUses = 0;
        }

        /// <summary>
        /// in use for where used process we have made.
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            get
            {
                if (_name == null)
                {
                    if (this.Exchange == null || this.Exchange.File == null)
                    {
                        _name = this.Rule;
                    }
                    else
                    {
                        Pou ccwPou = Pou.Load(this.Exchange.File.GetFileName());
                        _name = ccwPou.Name;
                    }
                }
                return _name;
            }
        }

        /// <summary>
        /// as separate instruction with directly same name as we have in micrologix.
        /// </summary>
        [XmlIgnore]
        public int NumberOfUses { get; set; }

        /// <summary>
        /// tells if the mapping is direct.
        /// </summary>
        [XmlIgnore]
        public bool IsDirectMapping
        {
            get
            {
                return ((Exchange == null) || (Exchange.File == null));
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

        /// <remarks/>
        [XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("Clause", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public Clause[] Clauses
        {
            get
            {
                return this.clausesField;
            }
            set
            {
                this.clausesField = value;
            }
        }

        /// <remarks/>
        [XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("Additional", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public Additional[] Additionals
        {
            get
            {
                return this.additionalsField;
            }
            set
            {
                this.additionalsField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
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
    }
}

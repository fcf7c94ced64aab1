using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using ZalveLia.Acf.Control;

namespace ZalveLia.MLConverter.Mapping
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerDisplay("{Name}")]
    public class Parameter
    {
        /// <summary>
        /// the defined word data type in the mapping xml file.
        /// </summary>
        [XmlIgnore]
        public const string DataTypeDefinedWord = "DEFINEDWORD";

        private string mLNameField;

        private string nameField;

        private string directionField;

        private string mLOrderField;

        private string orderField;

        private string dataTypeField;

        private string splitForField;

        private string optionalField;

        private string valueField;

        /// <remarks/>
        [XmlIgnore]
        public AcfVariableKind EDirection
        {
            get
            {
                AcfVariableKind eDirection = default(AcfVariableKind);
                if (!string.IsNullOrEmpty(Direction))
                {
                    eDirection = (AcfVariableKind)Enum.Parse(typeof(AcfVariableKind), Direction);
                }
                return eDirection;
            }
        }

        /// <summary>
        /// convert from ml order to integer.
        /// </summary>
        [XmlIgnore]
        public int NMlOrder
        {
            get
            {
                int iMlOrder = 0;
                Int32.TryParse(MLOrder, out iMlOrder);
                return iMlOrder;
            }
        }

        /// <summary>
        /// convert from ccw or iec61131 order to integer.
        /// </summary>
        [XmlIgnore]
        public int NOrder
        {
            get
            {
                int iOrder = 0;
                Int32.TryParse(Order, out iOrder);
                return iOrder;
            }
        }

        /// <summary>
        /// Normalize data type for conversion.
        /// </summary>
        public string GetDataTypeConversion()
        {
            string dt = DataType;
            if (!string.IsNullOrEmpty(dt))
            {
                if (dt.StartsWith(DataTypeDefinedWord, StringComparison.InvariantCultureIgnoreCase))
                {
                    dt = DataTypeDefinedWord;
                }
                else
                {
                    dt = dt.ToUpperInvariant();
                }
            }
            return dt;
        }

        /// <summary>
        /// for a defined word in the data type.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetDataTypeDefinedWordChoices()
        {
            IList<string> choices = null;
            if (DataTypeDefinedWord.Equals(GetDataTypeConversion()))
            {
                choices = new List<string>();
                var choicesString = DataType.Remove(0, DataTypeDefinedWord.Length + 1);
                string[] choicesList = choicesString.Split(',');
                for (int i = 0; i < choicesList.Length; i++)
                {
                    choices.Add(choicesList[i]);
                }
            }
            return choices;
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MLName
        {
            get
            {
                return this.mLNameField;
            }
            set
            {
                this.mLNameField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Direction
        {
            get
            {
                return this.directionField;
            }
            set
            {
                this.directionField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MLOrder
        {
            get
            {
                return this.mLOrderField;
            }
            set
            {
                this.mLOrderField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Order
        {
            get
            {
                return this.orderField;
            }
            set
            {
                this.orderField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string DataType
        {
            get
            {
                return this.dataTypeField;
            }
            set
            {
                this.dataTypeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string SplitFor
        {
            get
            {
                return this.splitForField;
            }
            set
            {
                this.splitForField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Optional
        {
            get
            {
                return this.optionalField;
            }
            set
            {
                this.optionalField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}

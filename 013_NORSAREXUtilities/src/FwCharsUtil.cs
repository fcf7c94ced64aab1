using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using LORLEVEX.Utilities;

namespace NORSAREX.Utilities
{
    /// <summary>
    /// The static class having an asscociated dictionary containing a map of firmware and display characters.
    /// </summary>
    public static class FwCharsUtil
    {
        /// <summary>
        /// Represents a Firmware Character Dictionary.
        /// </summary>
        public static Dictionary<int, string> FwCharsDictionary
        {
            get { return FWChars; }
        }

        /// <summary>
        /// Adding items to dictionary which map firmware and associated characters
        /// </summary>
        /// <returns>Dictionay containing mapped characters</returns>
        private static Dictionary<int, string> AddItem()
        {
            string xmlInput = FwCharsRes.FwCharsMap;
            FwCharsDictonary xmlMap = XMLUtil.DeserializeXmlContent<FwCharsDictonary>(xmlInput);
            Dictionary<int, string> mapResult = new Dictionary<int, string>();

            foreach (var fwCharItem in xmlMap.Items)
            {
                if (!mapResult.ContainsKey(fwCharItem.Key))
                {
                    mapResult.Add(fwCharItem.Key, fwCharItem.Value);
                }
            }

            return mapResult;
        }

        private static readonly Dictionary<int, string> FWChars = AddItem();
    }

    /// <summary>
    /// Provides generated code for mapping FwCharsMap.xml file when deserializing.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class FwCharsDictonary
    {
        private FwCharsDictonaryItem[] itemsField_;

        /// <remarks/>
        [XmlElement("Item", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FwCharsDictonaryItem[] Items
        {
            get { return this.itemsField_; }
            set { this.itemsField_ = value; }
        }
    }

    /// <summary>
    /// Provides generated code for mapping FwCharsMap.xml file when deserializing.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class FwCharsDictonaryItem
    {
        private int keyField_;

        private bool keyFieldSpecified_;

        private string valueField_;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public int Key
        {
            get { return this.keyField_; }
            set { this.keyField_ = value; }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool KeySpecified
        {
            get { return this.keyFieldSpecified_; }
            set { this.keyFieldSpecified_ = value; }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Value
        {
            get { return this.valueField_; }
            set { this.valueField_ = value; }
        }
    }
}

/*
 * Holds the description of one configurable property as a tree. Each instance has a name, a value
 * type, minimum and maximum values as strings, a list of enumeration entries and nested
 * sub-properties, and it counts as a group once it has any child. The constructor creates both
 * lists and sets the path and tag to empty strings, so callers can add entries at once. DispName,
 * DefaultValue and Value start as null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace JALROTIX.PVcSettingsPackage.Communication.CommXmlParser
{
    public class CustPropDesc
    {
        private string _minValue = string.Empty;
        private string _maxValue = string.Empty;

        public CustPropDesc(string name, EnumValueType valueType)
        {
            Name = name;
            ValueType = valueType;
            EnumList = new List<EnumPropDef>();
            SubProperties = new List<CustPropDesc>();
            PropPath = string.Empty;
            DispStyle = EnumDisplayStyle.FLATTEN;
            Tag = string.Empty;
        }

        /// <summary>
        /// Property name
        /// </summary>
        public string Name { get; set; }
        public string DispName { get; set; }
        public EnumValueType ValueType { get; set; }
        public EnumDisplayStyle DispStyle { get; set; }
        
        /// <summary>
        /// Both bounds start as empty strings rather than null and are stored as given, with no
        /// parsing or range check.
        /// </summary>
        public string MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value;
            }
        }

        public string MaxValue 
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
            }
        }

        public List<EnumPropDef> EnumList { get; set; }
        public List<CustPropDesc> SubProperties { get; set; }

        /// <summary>
        /// True once SubProperties holds a single entry. It reads Count directly, so it needs
        /// SubProperties to stay non-null after the constructor has set it.
        /// </summary>
        public bool IsGroupProperty
        {
            get
            {
                var rslt = false;
                
                if (SubProperties.Count > 0)
                {
                    rslt = true;
                }

                return rslt;   
            }    
        }

        /// <summary>
        /// Default property value
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Property value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Property path
        /// </summary>
        public string PropPath { get; set; }

        public object Tag { get; set; }
    }
}

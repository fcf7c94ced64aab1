/*
 * Maps a structured data type to and from a "Struct" XML element. The element holds the display
 * field and order as attributes, the base type as the name of the single child inside a "Type"
 * element, and one child element per field. Export appends one field element per structure field.
 * Import copies the order values, updates fields that match by exact name, and creates missing
 * ones. It then deletes any field of the data type that the XML no longer lists, so the data type
 * ends up with the same field set as the XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.Xml;
using ZalveLia.ObviFen.DataImport.IXml;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XStruct : XmlBase
    {
        #region public fields
        public const string STRUCT = "Struct";
        #endregion


        #region private properties
        private const string BASE_TYPE = "Type";

        private XmlCollection<XStructureField> _fields;

        #endregion


        #region public properties
        public override string ElementName
        {
            get { return STRUCT; }
        }
        public int FieldOrder
        {
            get { return this.ReadAttribute<int>(() => this.FieldOrder); }
            set { this.WriteAttribute(() => this.FieldOrder, value); }
        }
        public int Order
        {
            get { return this.ReadAttribute<int>(() => this.Order); }
            set { this.WriteAttribute(() => this.Order, value); }
        }
        public string BaseType
        {
            get
            {
                // The base type is not an attribute. It is the local name of the first child
                // element inside "Type", and reads as empty when either element is absent.
                XElement baseTypeElement = this.Element.Element(BASE_TYPE);
                if(baseTypeElement == null)
                {
                    return string.Empty;
                }
                XElement type = baseTypeElement.Elements().FirstOrDefault();
                if(type == null)
                {
                    return string.Empty;
                }
                return type.Name.LocalName;
            }
            set
            {
                XElement baseTypeElement = this.Element.Element(BASE_TYPE);
                if(baseTypeElement == null)
                {
                    // The value becomes an element name, so it must be a valid XML name.
                    this.Element.Add(new XElement(BASE_TYPE, new XElement(value)));
                    return;
                }
                // RemoveAll drops the old child and any attributes on "Type", leaving exactly one
                // child named after the new base type.
                baseTypeElement.RemoveAll();
                baseTypeElement.Add(new XElement(value));
            }
        }

        public virtual IEnumerable<XStructureField> Fields
        {
            get
            {
                if (this._fields == null)
                {
                    // The collection wraps this element and is created once, so Export's additions
                    // and Import's reads go through the same list.
                    this._fields = new XmlCollection<XStructureField>(this.Element);
                }
                return this._fields;
            }
        }
        #endregion

        #region internal methods
        internal void Export(Isa5DefinitionType dataType, ExportOptions options)
        {
            // The data type's FieldToDisplay is written as FieldOrder, and Import maps it back.
            FieldOrder = dataType.FieldToDisplay;
            Order = dataType.Order;
            foreach (var field in dataType.Fields.Cast<ZalveLia.ObviFen.Control.Isa5StructureField>())
            {
                var xField = new XStructureField();
                xField.Export(field, options);
                ((XmlCollection<XStructureField>)this.Fields).Add(xField);
            }
        }
        
        public void Import(Isa5Library library, ObviFen.Control.Isa5DefinitionType dataType, ImportOptions options)
        {
            dataType.Order = Order;
            dataType.FieldToDisplay = FieldOrder;
            foreach (var xField in this.Fields)
            {
                // Fields are matched by exact name. A field that does not match is created, added
                // to the end of the data type's field list, and then filled.
                var field = (Isa5StructureField)dataType.Fields.FirstOrDefault(f=>f.Name==xField.Name);
                if (field != null)
                {
                    xField.Import(library, field, options);
                }
                else
                {
                    field = (Isa5StructureField)dataType.CreateField();
                    field.Name = xField.Name;
                    dataType.Fields.Add(field);
                    xField.Import(library, field, options);
                }
            }

            // Any data type field whose name matches no XML field is removed. For example, with
            // existing fields a and b and XML fields b and c, b is updated, c is created and a is
            // removed. The result is copied to an array first so removal does not disturb
            // enumeration.
            var fieldsToRemove = dataType.Fields.Where(f => !this.Fields.Any(f1 => f1.Name == f.Name)).ToArray();
            foreach (var field in fieldsToRemove)
            {
                dataType.Fields.Remove(field);
            }
        }
        #endregion
    }
}

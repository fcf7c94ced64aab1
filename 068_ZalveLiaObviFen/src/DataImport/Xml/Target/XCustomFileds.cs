/*
 * Copies a target's custom fields, which are name and value pairs, to and from a "CustomFields"
 * XML element. Fields are matched by name. Import creates the fields that are missing and
 * overwrites the value of those that exist. Import does not call Clean, so fields absent from the
 * XML survive unless Clean is called separately. If the XML repeats a name, the first entry
 * creates the field and the later one overwrites its value.
 */
using System.Linq;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml.Target
{
    public class XCustomFields : XmlBase
    {
        public override string ElementName { get { return "CustomFields"; } }

        private XmlCollection<XCustomField> _collection;
        public XmlCollection<XCustomField> Collection { get { return _collection ?? (_collection = new XmlCollection<XCustomField>(Element)); } }


        public void Export(Isa5Target target, ExportOptions options)
        {
           foreach (var field in target.CustomFields)
           {
               var xField = new XCustomField();
               xField.Export(field, options);
               Collection.Add(xField);
           }
        }

        public void Import(Isa5Library library, Isa5Target target, ImportOptions xOptions)
        {
            // The loop runs over a snapshot of the XML children, so the live XML collection is not
            // enumerated while the target is changed.
            foreach (var xCustomField in Collection.ToArray())
            {
                var customField = target.CustomFields.FirstOrDefault(f => f.Name == xCustomField.Name);
                if (customField == null)
                {
                    // A new field gets both its name and its value before it is added to the
                    // target.
                    customField = (IIsa5TargetCustomField)target.CreatePart(typeof(IIsa5TargetCustomField));
                    customField.Name = xCustomField.Name;
                    customField.Value = xCustomField.Value;

                    target.CustomFields.Add(customField);
                }
                else
                {
                    // Only the value is updated here, because the name already matches.
                    customField.Value = xCustomField.Value;
                }
            }
        }


        public void Clean(Isa5Library library, Isa5Target target, ImportOptions options)
        {
            // Any field whose name is not in the XML is removed. The results are collected into an
            // array first so the removal does not disturb the enumeration.
            var items = target.CustomFields.Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();
            foreach (var item in items)
            {
                target.CustomFields.Remove(item);
            }
        }
    }


    public class XCustomField : XmlBase
    {
        public override string ElementName { get { return "CustomField"; } }

        public string Name { get { return this.ReadAttribute(() => Name); } set { this.WriteAttribute(() => Name, value); } }
        public string Value { get { return this.ReadAttribute(() => Value); } set { this.WriteAttribute(() => Value, value); } }


        /// <summary>
        /// Export only copies the two values into the XML attributes. Reading them back is done by
        /// XCustomFields.Import.
        /// </summary>
        internal void Export(IIsa5TargetCustomField field, ExportOptions options)
        {
            Name = field.Name;
            Value = field.Value;
        }
    }
}

/*
 * Copies a target's interrupts to and from "Interrupt" XML elements and matches them by name.
 * Export writes each interrupt's data type by name. Import turns that name back into one of the
 * library's data types, falling back to "BOOL" when the name has no match. New interrupts get
 * their Target and Name set before the remaining attributes are imported, and only then are they
 * added to the target. Import does not call Clean, so interrupts absent from the XML remain unless
 * Clean is called separately.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml.Target
{
    public class XInterrupts : XmlBase
    {
        public override string ElementName { get { return "Interrupts"; } }

        private XmlCollection<XInterrupt> _collection;
        public XmlCollection<XInterrupt> Collection { get { return _collection ?? (_collection = new XmlCollection<XInterrupt>(Element)); } }


        public void Export(Isa5Target target, ExportOptions options)
        {
            foreach (var interrupt in target.Interrupts)
            {
                var xInterrupt = new XInterrupt();
                xInterrupt.Export(interrupt, options);

                Collection.Add(xInterrupt);
            }
        }

        public void Import(Isa5Library library, Isa5Target target, ImportOptions options)
        {
            foreach (var xInterrupt in Collection.ToArray())
            {
                var interrupt = target.Interrupts.FirstOrDefault(i => i.Name == xInterrupt.Name);
                if (interrupt == null)
                {
                    interrupt = (IIsa5TargetInterrupt)target.CreatePart(typeof(IIsa5TargetInterrupt));
                    // The owning target and the name are set on a new interrupt before
                    // XInterrupt.Import runs, because that method sets only the data type, number,
                    // comment and string size.
                    interrupt.Target = target;
                    interrupt.Name = xInterrupt.Name;
                    xInterrupt.Import(library, interrupt, options);

                    target.Interrupts.Add(interrupt);
                }
                else
                {
                    xInterrupt.Import(library, interrupt, options);
                }
            }
        }


        public void Clean(Isa5Library library, Isa5Target target, ImportOptions options)
        {
            // Target interrupts whose names do not appear in the XML are gathered with ToArray,
            // then removed.
            var items = target.Interrupts.Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();
            foreach (var item in items)
            {
                target.Interrupts.Remove(item);
            }
        }
    }


    public class XInterrupt : XmlBase
    {
        public override string ElementName { get { return "Interrupt"; } }

        public string Name { get { return this.ReadAttribute(() => Name); } set { this.WriteAttribute(() => Name, value); } }
        public int Number { get { return this.ReadAttribute(() => Number); } set { this.WriteAttribute(() => Number, value); } }
        public string DataType { get { return this.ReadAttribute(() => DataType); } set { this.WriteAttribute(() => DataType, value); } }
        /// <summary>
        /// Unlike the other attributes, this one passes string.Empty to ReadAttribute as a default
        /// value.
        /// </summary>
        public string SingleTextLine { get { return this.ReadAttribute(() => SingleTextLine, string.Empty); } set { this.WriteAttribute(() => SingleTextLine, value); } }
        public int StringSize { get { return this.ReadAttribute(() => StringSize); } set { this.WriteAttribute(() => StringSize, value); } }


        public void Export(IIsa5TargetInterrupt interrupt, ExportOptions options)
        {
            Name = interrupt.Name;
            Number = interrupt.Number;
            // The data type is stored by name only, so the interrupt must have a data type here,
            // or reading .Name throws a NullReferenceException.
            DataType = interrupt.DataType.Name;
            SingleTextLine = interrupt.Comment;
            StringSize = interrupt.StringSize;
        }

        public void Import(Isa5Library library, IIsa5TargetInterrupt interrupt, ImportOptions options)
        {
            // The stored name is looked up among the library's data types. For example, DataType
            // "REAL" is used if the library defines REAL and otherwise falls to the BOOL branch.
            var dataType = library.DataTypes.FirstOrDefault(d => d.Name == DataType);
            if (dataType != null)
            {
                interrupt.DataType = dataType;
            }
            else
            {
                // If the library also lacks "BOOL", FirstOrDefault returns null and the
                // interrupt's data type becomes null.
                interrupt.DataType = library.DataTypes.FirstOrDefault(d => d.Name == "BOOL");
            }

            interrupt.Number = Number;
            interrupt.Comment = SingleTextLine;
            interrupt.StringSize = StringSize;
        }
    }
}

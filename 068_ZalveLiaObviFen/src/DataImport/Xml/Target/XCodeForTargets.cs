/*
 * Keeps a target's code types in step with a "CodeTypes" XML element whose children each hold one
 * code type value. Export appends one child per code type on the target. Import adds every listed
 * code type the target lacks and then calls Clean, which removes target code types the XML does
 * not list. After Import, the target's code types therefore equal the XML set, matched by value.
 */
using System.Linq;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml.Target
{
    // Resource Target Code Types
    public class XCodeForTargets : XmlBase
    {
        public override string ElementName { get { return "CodeTypes"; } }

        private XmlCollection<XCodeForTarget> _collection;
        /// <summary>
        /// The collection is created lazily on first access and bound to this element, so children
        /// added through it land under "CodeTypes".
        /// </summary>
        public XmlCollection<XCodeForTarget> Collection { get { return _collection ?? (_collection = new XmlCollection<XCodeForTarget>(Element)); } }


        public void Export(Isa5Target target, ExportOptions options)
        {
            foreach (var code in target.CodeTypes)
            {
                var xCode = new XCodeForTarget();
                xCode.Code = code.CodeType;
                Collection.Add(xCode);
            }
        }

        public void Import(Isa5Library library, Isa5Target target, ImportOptions xOptions)
        {
            // The XML children are copied to an array first, so the loop runs over a fixed
            // snapshot.
            foreach (var xCode in Collection.ToArray())
            {
                var code = target.CodeTypes.FirstOrDefault(c => c.CodeType == xCode.Code);
                if (code == null)
                {
                    // A new part is created from the concrete code type class and cast to its
                    // interface before the value is set and it is added.
                    code = (IIsa5CodeType)target.CreatePart(typeof(Isa5TargetCodeType));
                    code.CodeType = xCode.Code;
                    target.CodeTypes.Add(code);
                }
            }

            Clean(library, target, xOptions);
        }


        public void Clean(Isa5Library library, Isa5Target target, ImportOptions options)
        {
            // The query is materialised with ToArray before anything is removed, because removing
            // items while the Where query still enumerates CodeTypes would change the collection
            // mid-iteration.
            var items = target.CodeTypes.Where(d => !Collection.Any(xd => xd.Code == d.CodeType)).ToArray();
            foreach (var item in items)
            {
                target.CodeTypes.Remove(item);
            }
        }
    }


    // Resource Target Code Type
    public class XCodeForTarget : XmlBase
    {
        public override string ElementName { get { return "CodeType"; } }

        public Isa5CodeType Code { get { return this.ReadAttribute(() => Code); } set { this.WriteAttribute(() => Code, value); } }
    }
}

/*
 * Copies a target's resource parameters to and from "Parameter" XML elements and matches them by
 * name. Export reads the name, number and format from the parameter object. It reads the default
 * and the access from the parameter's underlying data row, passing GetValue the row's null flag
 * for each column. Import writes every attribute back through XExtendedParameter.Import, both for
 * parameters it creates and for those that already exist. Access travels as an enum in the XML but
 * is stored as an int column on the row. Import does not call Clean, so parameters missing from
 * the XML remain unless Clean is called separately.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.DataImport.Xml.Target
{
    public class XExtendedParameters : XmlBase
    {
        public override string ElementName { get { return "ExtendedParameters"; } }

        private XmlCollection<XExtendedParameter> _collection;
        public XmlCollection<XExtendedParameter> Collection { get { return _collection ?? (_collection = new XmlCollection<XExtendedParameter>(Element)); } }


        public void Export(Isa5Target target, ExportOptions options)
        {
            // The explicit type in this foreach casts each element to the concrete class. An
            // element of any other type would throw InvalidCastException.
            foreach (Isa5ResourceTargetParameter parameter in target.ResourceTargetParameters)
            {
                var xParam = new XExtendedParameter();
                xParam.Export(parameter, options);
                Collection.Add(xParam);
            }
        }

        public void Import(Isa5Library library, Isa5Target target, ImportOptions options)
        {
            foreach (var xParam in Collection.ToArray())
            {
                var parameter = target.ResourceTargetParameters.FirstOrDefault(p => p.Name == xParam.Name);
                if (parameter == null)
                {
                    parameter = (IIsa5ResourceTargetParameter)target.CreatePart(typeof(IIsa5ResourceTargetParameter));
                    // The new parameter is filled from the XML before it is added to the target,
                    // so it joins the target with its name and values already set.
                    xParam.Import((Isa5ResourceTargetParameter)parameter, options);
                    target.ResourceTargetParameters.Add(parameter);
                }
                else
                {
                    xParam.Import((Isa5ResourceTargetParameter)parameter, options);
                }
            }
        }


        public void Clean(Isa5Library library, Isa5Target target, ImportOptions options)
        {
            // Parameters whose names are not in the XML are collected into an array before
            // removal, so the list is not changed while it is being queried.
            var items = target.ResourceTargetParameters.Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();
            foreach (var item in items)
            {
                target.ResourceTargetParameters.Remove(item);
            }
        }
    }


    public class XExtendedParameter : XmlBase
    {
        public override string ElementName { get { return "Parameter"; } }

        public string Name { get { return this.ReadAttribute(() => Name); } set { this.WriteAttribute(() => Name, value); } }
        public int Number { get { return this.ReadAttribute(() => Number); } set { this.WriteAttribute(() => Number, value); } }
        public Isa5Format Format { get { return this.ReadAttribute(() => Format); } set { this.WriteAttribute(() => Format, value); } }
        public string Default { get { return this.ReadAttribute(() => Default); } set { this.WriteAttribute(() => Default, value); } }
        /// <summary>
        /// The enum type is given explicitly to ReadAttribute, unlike the other properties here,
        /// which rely on inference.
        /// </summary>
        public Isa5Access Access { get { return this.ReadAttribute<Isa5Access>(() => Access); } set { this.WriteAttribute(() => Access, value); } }
        public string SingleTextLine { get { return this.ReadAttribute(() => SingleTextLine); } set { this.WriteAttribute(() => SingleTextLine, value); } }


        internal void Export(Isa5ResourceTargetParameter parameter, ExportOptions options)
        {
            // The row exposes the Default and RefAccess columns, which the parameter object does
            // not offer as properties here.
            var row = parameter.GetRow();

            Name = parameter.Name;
            Number = parameter.Number;
            Format = parameter.Format;
            // The lambda defers the read of row.Default, and the column's null flag is passed
            // alongside it to GetValue.
            Default = GetValue(() => row.Default, row.IsDefaultNull());
            // The value from the int RefAccess column is cast to the Isa5Access enum for the
            // attribute.
            Access = (Isa5Access)GetValue(() => row.RefAccess, row.IsRefAccessNull());
            SingleTextLine = parameter.Comment;
        }


        public void Import(Isa5ResourceTargetParameter parameter, ImportOptions options)
        {
            var row = parameter.GetRow();

            parameter.Name = Name;
            // Number and Default are written straight to the row, while the name, format and
            // comment go through the parameter's properties.
            row.Number = Number;
            parameter.Format = Format;
            row.Default = Default;
            // The enum is cast back to int to fit the row's RefAccess column, which reverses the
            // cast made in Export.
            row.RefAccess = (int)Access;
            parameter.Comment = SingleTextLine;
        }
    }
}

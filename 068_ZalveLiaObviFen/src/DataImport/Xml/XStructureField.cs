/*
 * Reads and writes one structure field as a "Variable" XML element. Its name, comment, string size
 * and order are attributes, and the data type is stored by name. Export copies the field's values
 * into attributes. Import copies them back and resolves the type name against the library's data
 * types.
 */
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.IXml;
using ZalveLia.ObviFen.DataImport.Xml.Target;
using System.Linq;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XStructureField : XmlBase
    {
        public override string ElementName
        {
            get { return "Variable"; }
        }

        public string Name
        {
            get { return this.ReadAttribute<string>(() => this.Name); }
            set { this.WriteAttribute(() => this.Name, value); }
        }

        public string Comment
        {
            get { return this.ReadAttribute<string>(() => this.Comment); }
            set { this.WriteAttribute(() => this.Comment, value); }
        }

        public int StringSize
        {
            get { return this.ReadAttribute<int>(() => this.StringSize); }
            set { this.WriteAttribute(() => this.StringSize, value); }
        }

        public int Order
        {
            get { return this.ReadAttribute<int>(() => this.Order); }
            set { this.WriteAttribute(() => this.Order, value); }
        }
        public string DataType
        {
            get { return this.ReadAttribute<string>(() => this.DataType); }
            set { this.WriteAttribute(() => this.DataType, value); }
        }

        public void Export(ObviFen.Control.Isa5StructureField field, ExportOptions options)
        {
            this.Name = field.Name;
            // Only the data type's name is written, so Import must find a type of that name in the
            // target library.
            this.DataType = field.DataType.Name;
            this.Comment = field.Comment;
            this.StringSize = field.StringSize;
            this.Order = field.Order;
        }

        public virtual void Import(ObviFen.Control.Iec61131.Isa5Library library, ObviFen.Control.Isa5StructureField field, ImportOptions options)
        {
            field.Name = this.Name;
            // If no data type has exactly this name, the field keeps whatever data type it already
            // had.
            IAcfDataType type = this.GetFieldType(library);
            if(type != null)
            {
                field.DataType = type;
            }
            field.Comment = this.Comment;
            // The int attributes are read with no explicit default.
            field.StringSize = this.StringSize;
            field.Order = this.Order;
        }

        protected virtual IAcfDataType GetFieldType(IAcfDataTypeCollectionProvider library)
        {
            // The lookup compares names exactly and takes the first match. A derived class can
            // override it to resolve types another way.
            return library.DataTypes.FirstOrDefault(dt=>(dt.Name == this.DataType));
        }
    }
}

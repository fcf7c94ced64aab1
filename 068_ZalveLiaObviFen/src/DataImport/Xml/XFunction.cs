/*
 * Moves a function's settings between its project row and the attributes of a Function XML
 * element. Export copies the identifier, keyword, conversion direction and return type name out of
 * the function. Import writes them back and resolves the return type name against the library's
 * data types.
 */
using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
	public class XFunction : XPouInstance
	{
		public override string ElementName { get { return "Function"; } }

		public long IdentifierNb
		{
			get { return ReadAttribute(() => this.IdentifierNb); }
			set { WriteAttribute(() => this.IdentifierNb, value); }
		}

		public string Help
		{
			get { return ReadAttribute(() => this.Help); }
			set { WriteAttribute(() => this.Help, value); }
		}

		public string Keyword
		{
			get { return ReadAttribute(() => this.Keyword); }
			set { WriteAttribute(() => this.Keyword, value); }
		}

		public Isa5ConversionDirection ConvDirection
		{
			get { return ReadAttribute(() => this.ConvDirection); }
			set { WriteAttribute(() => this.ConvDirection, value); }
		}

		public string DataType
		{
			get { return ReadAttribute(() => this.DataType); }
			set { WriteAttribute(() => this.DataType, value); }
		}

		public void Export(Isa5Function pou, ExportOptions options)
		{
			this.IdentifierNb = pou.IdentifierNumber;
			// A null keyword column is exported as an empty attribute.
			this.Keyword = pou.GetFunctionRow().IsKeywordNull() ? string.Empty : pou.GetFunctionRow().Keyword;
			this.ConvDirection = pou.ConversionDirection;
			this.DataType = pou.ReturnType.Name;
		}

		public virtual void Import(Isa5Library library, Isa5Function pou, ImportOptions options)
		{
			// The attribute holds a long but the row stores an int. The checked cast makes an
			// out-of-range value such as 3000000000 throw OverflowException instead of wrapping.
			pou.GetFunctionRow().IdentifierNb = checked((int)this.IdentifierNb);
			pou.GetFunctionRow().Keyword = this.Keyword;
			pou.ConversionDirection = this.ConvDirection;

			// An unknown type name falls back to the library's BOOL type, which is null if the
			// library has no BOOL type.
			IAcfDataType type = library.DataTypes.FirstOrDefault(d => d.Name == DataType);
			if (type != null)
			{
				pou.ReturnType = type;
			}
			else
			{
				pou.ReturnType = library.DataTypes.FirstOrDefault(d => d.Name == "BOOL");
			}
		}
	}
}

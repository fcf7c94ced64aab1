/*
 * XTags stands for a "Groups" element; its Export and Import bodies are empty, so neither reads
 * from nor changes the resource. XTag stands for one "Group" element. Its Name, SingleTextLine and
 * Order are stored as XML attributes through the XmlBase ReadAttribute and WriteAttribute helpers,
 * each given a lambda that refers to the property itself.
 */
using System.Linq.Expressions;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.DataImport.Xml
{
	public class XTags : XmlBase
	{
		public override string ElementName
		{
			get { return "Groups"; }
		}
		//*************************************************************************************************
		public void Export(Isa5Resource res, ExportOptions options)
		{
		}

		//*************************************************************************************************
		public virtual void Import(Isa5Resource res, ImportOptions options)
		{
		}
	}

	//*************************************************************************************************
	public class XTag : XmlBase
	{
		public override string ElementName
		{
			get { return "Group"; }
		}

		public virtual string Name
		{
			get { return ReadAttribute(() => Name); }
			set { WriteAttribute(() => Name, value); }
		}

		public virtual string SingleTextLine
		{
			get { return ReadAttribute(() => SingleTextLine); }
			set { WriteAttribute(() => SingleTextLine, value); }
		}

		public virtual int Order
		{
			get { return ReadAttribute(() => Order); }
			set { WriteAttribute(() => Order, value); }
		}
	}
}

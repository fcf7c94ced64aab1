/*
 * Copies a target's Pous to and from a "Pous" XML element. Export wraps each Isa5Pou of the target
 * in an XPouBase and appends it to the collection. Import pairs each XML entry with the target's
 * Pou of the same name, creates a function or function block when none exists, and passes the
 * contents to XPouBase.Import. Clean runs afterwards and removes every Pou whose name is absent
 * from the XML.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml.Target
{
	public class XTargetPous : XmlBase
	{
		private XmlCollection<XPouBase> _collection;

		public override string ElementName
		{
			get { return "Pous"; }
		}

		public XmlCollection<XPouBase> Collection
		{
			// The collection is built over Element on first access and then reused, so Export and
			// Import share the same items.
			get { return _collection ?? (_collection = new XmlCollection<XPouBase>(Element)); }
		}

		//*************************************************************************************************
		public void Export(Isa5Target target, ExportOptions options)
		{
			foreach (var pou in target.Pous.OfType<Isa5Pou>())
			{
				var xPou = new XPouBase();
				xPou.Export(pou, options);
				Collection.Add(xPou);
			}
		}

		//*************************************************************************************************
		public void Import(Isa5Library library, Isa5Target target, ImportOptions options)
		{
			foreach (var xPou in Collection)
			{
				// Only Isa5Pou items are matched, by exact name, and the first match wins.
				var pou = target.Pous.OfType<Isa5Pou>().FirstOrDefault(p => p.Name == xPou.Name);
				if (pou == null)
				{
					// An entry that is neither a function nor a function block creates nothing and
					// is skipped.
					if (xPou.IsFunction)
						pou = (Isa5Pou)library.CreatePart(typeof(IAcfFunction));
					else if (xPou.IsFunctionBlock)
						pou = (Isa5Pou)library.CreatePart(typeof(IAcfFunctionBlock));
					else
						continue;
					
					// Both flags stay set until after import, so the whole setup and content
					// import run with updates allowed.
					pou.IsPasswordSuspended = true;
					pou.AllowUpdate = true;
					pou.Parent = target;
					pou.Language = xPou.Language;
					pou.CustomFBD = xPou.CustomFbd;
					pou.IsIec61499 = xPou.Is1499;

					// Only a new function gets this extra InternalIn variable, and it is added
					// before the name is set and before the content is imported.
					if (pou is IAcfFunction)
					{
						var v = pou.CreateVariable();
						v.Kind = AcfVariableKind.InternalIn;
						pou.Variables.Add(v);
					}

					pou.Name = xPou.Name;

					target.Pous.Add(pou);

					xPou.Import(library, pou, options);

					pou.AllowUpdate = false;
					pou.IsPasswordSuspended = false;
				}
				else
				{
					pou.AllowUpdate = true;
					xPou.Import(library, pou, options);
					pou.AllowUpdate = false;
				}
			}
		}

		//*************************************************************************************************
		public void Clean(Isa5Library library, Isa5Target target, ImportOptions options)
		{
			// ToArray takes a snapshot first, so removing items does not alter the sequence being
			// enumerated. An empty collection removes every Pou.
			var xs = target.Pous.Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();
			foreach (var x in xs)
				target.Pous.Remove(x);
		}
	}
}

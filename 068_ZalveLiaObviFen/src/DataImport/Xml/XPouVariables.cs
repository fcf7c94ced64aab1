using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
	public class XPouVariables : XmlBase
	{
		private XmlCollection<XVariable> _collection;

		public override string ElementName
		{
			get { return "LocalVars"; }
		}

		public virtual IEnumerable<XVariable> Collection
		{
			get { return _collection ?? (_collection = new XmlCollection<XVariable>(Element)); }
		}

		//*************************************************************************************************
		public void Export(Isa5Pou pou, ExportOptions options)
		{
			// Only functions and function blocks carry parameters; every pou then exports its
			// symbols after them.
			if (pou is IIsa5Function || pou is IIsa5FunctionBlock)
				ExportParameters(pou, options);
			ExportSymbols(pou, options);
		}

		//*************************************************************************************************
		/// <summary>
		/// This method exports the parameter attributes of a declared IsaFunction or an IsaFunctionBlock object.
		/// </summary>
		/// <param name="pou">This is a IsaFunction or an IsaFunctionBlock object. The attribute values are to be exported from this pou for this method.</param>
		private void ExportParameters(IIsa5Pou pou, ExportOptions options)
		{
			// Parameters and symbols are read through their proxies; entries that are not
			// Isa5VariableProxy are skipped here.
			var variables = pou.Variables.OfType<Isa5VariableProxy>().Select(p => p.GetVariable()).ToList();
			if (pou is IIsa5Function)
			{
				// A function's return value is the variable named like the function itself; it is
				// written first and removed from the list so the parameter loop below does not
				// write it again.
				var retVal = variables.FirstOrDefault(v => v.Name == pou.Name) as Isa5Variable;
				if (retVal is IIsa5Symbol || retVal is IIsa5Parameter)
				{
					var xVariable = new XVariable();
					xVariable.Export(retVal.GetProxy(), options);
					((XmlCollection<XVariable>)Collection).Add(xVariable);
					variables.Remove(retVal);
				}
			}
			// Parameters are ordered by kind, then declared order, then the row's parameter
			// reference, so the same pou always exports in the same sequence.
			foreach (Isa5Parameter o in variables.OfType<Isa5Parameter>().OrderBy(v => v.Kind).ThenBy(v => v.Order).ThenBy(v => v.GetRow().RefParameter))
			{
				var xVariable = new XVariable();
				xVariable.Export(o.GetProxy(), options);
				((XmlCollection<XVariable>)Collection).Add(xVariable);
			}
		}

		//*************************************************************************************************
		private void ExportSymbols(IIsa5Pou pou, ExportOptions options)
		{
			var variables = pou.Variables.OfType<Isa5VariableProxy>().Select(p => p.GetVariable());
			// Symbols follow the parameters, ordered by kind and then declared order.
			foreach (var o in variables.OfType<Isa5Symbol>().OrderBy(v => v.Kind).ThenBy(o => o.Order))
			{
				var xVariable = new XVariable();
				xVariable.Export(o.GetProxy(), options);
				((XmlCollection<XVariable>)Collection).Add(xVariable);
			}
		}

		//*************************************************************************************************
		/// <summary>
		/// Imports the variables of the file into the pou: each one updates the pou's variable of the same
		/// name, or a new variable of its kind when the pou has none; Clean removes the others afterwards.
		/// </summary>
		public virtual void Import(Isa5Pou pou, ImportOptions options)
		{
			var library = pou.Root as Isa5Library;
			var resource = pou.Parent as Isa5Resource;
			Func<IAcfSymbolicElementTable> createTable = () => resource != null ? resource.CreateSymbolicElementTable() : library.CreateSymbolicElementTable();
			IAcfSymbolicElementTable symbols = createTable();
			foreach (var xVariable in Collection)
			{
				var proxy = pou.Variables.OfType<Isa5VariableProxy>().FirstOrDefault(v => v.Name == xVariable.Name);
				if (proxy == null)
				{
					proxy = (Isa5VariableProxy)pou.CreateVariable();
					proxy.Name = xVariable.Name;
					proxy.Kind = xVariable.Kind;
					pou.Variables.Add(proxy);
				}
				xVariable.Import(ref symbols, createTable, library, resource, proxy, options);
			}
		}

		//*************************************************************************************************
		public virtual void Clean(Isa5Pou pou, ImportOptions options)
		{
			// The array is taken before removing, since the filter reads pou.Variables while the
			// loop changes it; any variable whose name has no match in the XML is deleted.
			var xs = pou.Variables.Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();
			foreach (var x in xs)
				pou.Variables.Remove(x);
		}
	}
}

/*
 * Exports a resource's network parameter values and imports them back. Import pairs each element
 * with an existing value whose parameter name and parent network name both match. Failing that, it
 * finds the network and the parameter in the library, creates a value bound to that parameter and
 * adds it to the resource. Elements naming an unknown network or parameter are skipped. Values
 * that are absent from the XML stay in place.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.ObviFen.DataImport;
using ZalveLia.Acf;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
	public class XNetworkResourceParameterValues : XmlBase
	{
		private XmlCollection<XNetworkResourceParameterValue> _collection;

		public override string ElementName { get { return "NetworkParameterValues"; } }

		public XmlCollection<XNetworkResourceParameterValue> Collection
		{
			get
			{
				if (_collection == null)
				{
					// Built once over this element, so Export and Import work on the same element
					// list.
					_collection = new XmlCollection<XNetworkResourceParameterValue>(Element);
				}
				return _collection;
			}
		}

		public void Export(IIsa5Resource resource, ExportOptions options)
		{
			IIsa5Library library = (IIsa5Library)resource.GetService(typeof(IIsa5Library));

			List<IIsa5ResourceNetworkParameter> networkParameters = library.NetworksInfos
				.OfType<Isa5NetworkInfo>().SelectMany(n => n.ResourceNetworkParameters).ToList();

			foreach (IIsa5ResourceNetworkParameterValue parameterValue in resource.ResourceNetworkParameterValues)
			{
				XNetworkResourceParameterValue xParameterValue = new XNetworkResourceParameterValue();
				xParameterValue.Export(parameterValue, options);
				Collection.Add(xParameterValue);
			}
		}

		public void Import(IIsa5Resource resource, ImportOptions options)
		{
			IIsa5Library library = (IIsa5Library)resource.GetService(typeof(IIsa5Library));

			List<IIsa5ResourceNetworkParameter> networkParameters = library.NetworksInfos
				.OfType<Isa5NetworkInfo>().SelectMany(n => n.ResourceNetworkParameters)
				.ToList();

			foreach (XNetworkResourceParameterValue xParameterValue in Collection)
			{
				Isa5ResourceNetworkParameterValue parameterValue = null;
				foreach (Isa5ResourceNetworkParameterValue value in resource.ResourceNetworkParameterValues.OfType<Isa5ResourceNetworkParameterValue>())
				{
					IIsa5ResourceNetworkParameter p = value.ResourceNetworkParameter;
					// Matching on the parent network name as well keeps same-named parameters of
					// different networks apart.
					if (p.Name == xParameterValue.Name && p.ParentSymbolicElement.Name == xParameterValue.NetworkName)
					{
						parameterValue = value;
						break;
					}
				}

				if (parameterValue == null)
				{
					Isa5NetworkInfo networkInfo = library.NetworksInfos.OfType<Isa5NetworkInfo>().FirstOrDefault(n => n.Name == xParameterValue.NetworkName);
					if (networkInfo != null)
					{
						Isa5ResourceNetworkParameter resourceNetworkParameter = networkInfo.ResourceNetworkParameters.OfType<Isa5ResourceNetworkParameter>().FirstOrDefault(p => p.Name == xParameterValue.Name);
						if (resourceNetworkParameter != null)
						{
							// The new value is linked to its parameter through the RefResNetPara
							// key copied from the parameter's row. Both binding-group references
							// are set to 0. Its Value is then imported, and only after that is it
							// added to the resource.
							parameterValue = (Isa5ResourceNetworkParameterValue)resource.CreatePart(typeof(IIsa5ResourceNetworkParameterValue));

							parameterValue.GetRow().RefResNetPara = resourceNetworkParameter.GetRow().RefResNetPara;
							parameterValue.GetRow().RefExportedBindingGroup = 0;
							parameterValue.GetRow().RefImportedBindingGroup = 0;
							xParameterValue.Import(parameterValue, options);

							resource.ResourceNetworkParameterValues.Add(parameterValue);
						}
					}
				}
				else
				{
					// An existing value has only its Value replaced; its row links are kept.
					xParameterValue.Import(parameterValue, options);
				}
			}
		}
	}
}

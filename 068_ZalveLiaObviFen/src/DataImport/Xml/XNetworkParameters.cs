/*
 * Holds the Parameters list of one network. Export wraps each Isa5NetworkParameter in its own
 * element. Import matches elements to existing parameters by name and updates them or creates new
 * ones. Clean then drops any parameter whose name no element carries.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.ObviFen.DataImport;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XNetworkParameters : XmlBase
    {
        public override string ElementName { get { return "Parameters"; } }

        private XmlCollection<XNetworkParameter> _collection;
        public XmlCollection<XNetworkParameter> Collection
        {
            // Created on first use over this element, so Export, Import and Clean share one
            // wrapper.
            get { return _collection ?? (_collection = new XmlCollection<XNetworkParameter>(Element)); }
        }

		public void Export(Isa5NetworkInfo networkInfo, ExportOptions options)
        {
			foreach (Isa5NetworkParameter isa5Parameter in networkInfo.NetworkParameters.OfType<Isa5NetworkParameter>())
			{
	            XNetworkParameter xParameter = new XNetworkParameter();
				xParameter.Export(isa5Parameter, options);
                Collection.Add(xParameter);
            }
        }

		public void Import(Isa5NetworkInfo networkInfo, ImportOptions options)
        {
			foreach (XNetworkParameter xParameter in Collection)
            {
				// A same-named match of another type becomes null through the as cast, so a new
				// parameter is created. A name repeated in the XML updates the parameter created
				// for its first occurrence.
				Isa5NetworkParameter isa5Parameter = networkInfo.NetworkParameters.FirstOrDefault(d => d.Name == xParameter.Name) as Isa5NetworkParameter;
				if (isa5Parameter != null)
				{
					xParameter.Import(isa5Parameter, options);
				}
				else
				{
					isa5Parameter = (Isa5NetworkParameter)networkInfo.CreatePart(typeof(IIsa5NetworkParameter));
					xParameter.Import(isa5Parameter, options);
					networkInfo.NetworkParameters.Add(isa5Parameter);
				}
            }

			Clean(networkInfo);
		}

		public void Clean(Isa5NetworkInfo networkInfo)
		{
			// ToArray takes a snapshot, so the removals don't change the list being enumerated.
			IIsa5NetworkParameter[] networkParameters = networkInfo.NetworkParameters.Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();
			foreach (IIsa5NetworkParameter networkParameter in networkParameters)
			{
				networkInfo.NetworkParameters.Remove(networkParameter);
			}
		}
    }
}

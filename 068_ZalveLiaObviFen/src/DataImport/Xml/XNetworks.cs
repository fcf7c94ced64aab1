/*
 * Exports every Isa5NetworkInfo of a library as a network element and imports them back by name. A
 * network missing from the library is created, named and added before its element imports into it.
 * Clean then removes the library networks that no element names.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.ObviFen.DataImport;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XNetworks : XmlBase
    {
        public override string ElementName { get { return "Networks"; } }

        private XmlCollection<XNetwork> _collection;

        public virtual IEnumerable<XNetwork> Collection
        {
            get { return _collection ?? (_collection = new XmlCollection<XNetwork>(Element)); }
        }

        public void Export(Isa5Library library, ExportOptions options)
        {
            foreach (Isa5NetworkInfo networkInfo in library.NetworksInfos.OfType<Isa5NetworkInfo>())
            {
                XNetwork xNetwork = new XNetwork();
                // Adding casts Collection back to XmlCollection, so an override of Collection must
                // still return one.
                xNetwork.Export(networkInfo, options);
                ((XmlCollection<XNetwork>)Collection).Add(xNetwork);
            }
        }

		public virtual void Import(Isa5Library library, ImportOptions options)
        {
            foreach (XNetwork xNetwork in this.Collection)
            {
				// A network found by name must be an Isa5NetworkInfo, or this cast throws
				// InvalidCastException.
				Isa5NetworkInfo networkInfo = (Isa5NetworkInfo)library.NetworksInfos.FirstOrDefault(n => n.Name == xNetwork.Name);
				if (networkInfo == null)
				{
                    // Creating the network, naming it and adding it before the import means the
                    // element imports into a network that is already registered under its final
                    // name.
                    networkInfo = (Isa5NetworkInfo)library.CreatePart(typeof(IAcfNetworkInfo));
					networkInfo.Name = xNetwork.Name;
					library.NetworksInfos.Add(networkInfo);

					xNetwork.Import(library, networkInfo, options);
				}
				else
				{
					xNetwork.Import(library, networkInfo, options);
				}
            }

			Clean(library);
		}

		public void Clean(Isa5Library library)
		{
			// ToArray takes a snapshot before removing, so the enumerated list isn't changed
			// mid-loop.
			IAcfNetworkInfo[] networkParameters = library.NetworksInfos.Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();
			foreach (IAcfNetworkInfo networkParameter in networkParameters)
			{
				library.NetworksInfos.Remove(networkParameter);
			}
		}
    }
}

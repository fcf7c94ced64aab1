using System.Linq;
using System.Xml.Linq;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents a <see cref="Isa5Library.NetworkInstances"/> in the <see cref="XConfigurationReader"/>
    /// </summary>
    public class XNetworkInstance : XmlBase
    {
        /// <summary>
        /// the name of the element in the XML document
        /// </summary>
        public override string ElementName
        {
            get { return "NetworkInstance"; }
        }

        /// <summary>
        /// Network Name
        /// </summary>
        public string NetworkName
        {
            // Name of the network info this instance uses; Name identifies the instance itself.
            get { return this.ReadAttribute(() => this.NetworkName); }
            set { this.WriteAttribute(() => this.NetworkName, value); }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return this.ReadAttribute(() => this.Name); }
            set { this.WriteAttribute(() => this.Name, value); }
        }

        /// <summary>
        /// Export the specified <paramref name="item"/>
        /// </summary>
        /// <param name="item"></param>
        /// <param name="options">Export options</param>
        public void Export(Isa5DPMNetwork item, ExportOptions options)
        {
            // Info.Name is the network type and Name the instance, which is the pair Import looks
            // up separately.
            this.NetworkName = item.Info.Name;
            this.Name = item.Name;
        }
    }

    /// <summary>
    /// Represents the collection of <see cref="Isa5Library.NetworkInstances"/> in the <see cref="XConfigurationReader"/>
    /// </summary>    
    public class XNetworkInstances : XmlBase
    {
        XmlCollection<XNetworkInstance> _collection;

        /// <summary>
        /// Element name
        /// </summary>
        public override string ElementName
        {
            get { return "NetworkInstances"; }
        }

        /// <summary>
        /// Network instances collection
        /// </summary>
        public XmlCollection<XNetworkInstance> Collection
        {
            get
            {
                if (_collection == null)
                {
                    _collection = new XmlCollection<XNetworkInstance>(this.Element);
                }
                return _collection;
            }
        }

        /// <summary>
        /// Export to xml document
        /// </summary>
        /// <param name="library">The library to export</param>
        /// <param name="options">Export options</param>
        public void Export(Isa5Library library, ExportOptions options)
        {
            foreach (var networkInstance in library.Networks.OfType<Isa5DPMNetwork>())
            {
                var networkInstanceXml = new XNetworkInstance();
                networkInstanceXml.Export(networkInstance, options);
                this.Collection.Add(networkInstanceXml);
            }
        }

        /// <summary>
        /// Import to a <paramref name="library"/>
        /// </summary>
        /// <param name="library">Library</param>
        /// <param name="options">Import options</param>
        public void Import(Isa5Library library, ImportOptions options)
        {
            foreach (var xNetworkInstance in this.Collection)
            {
                // The instance is found by its own name and its network info by NetworkName; the
                // outcome depends on which of the two exist.
                var network = library.Networks.OfType<Isa5DPMNetwork>().FirstOrDefault(n => n.Name == xNetworkInstance.Name);
                var networkInfo = library.NetworksInfos.FirstOrDefault(n => n.Name == xNetworkInstance.NetworkName);

                if (network != null)
                {
                    // Changed only when the info differs from the current one, so an unchanged
                    // instance is left untouched.
                    if (networkInfo != network.Info)
                    {
                        if (networkInfo != null)
                        {
                            // An existing instance is kept and switched to the new info rather
                            // than recreated.
                            network.Info = networkInfo;
                        }
                        else
                        {
                            // The instance exists but its info name is not in the library, so it
                            // keeps its current info and only a message is recorded.
                            options.Messages.Add(@"Could not change the network");
                        }
                    }
                }
                else if (networkInfo != null)
                {
                    // Name and Info are set before adding so the library never holds a
                    // half-configured network.
                    network = (Isa5DPMNetwork)library.CreateNetwork();
                    network.Name = xNetworkInstance.Name;
                    network.Info = networkInfo;
                    library.Networks.Add(network);
                }
                else
                {
                    // Neither the instance nor its info exists, so nothing can be created.
                    options.Messages.Add(@"Could not add the network");
                }
            }

            // clean networks that are not available in XML
            this.Clean(library, options);
        }


        /// <summary>
        /// Clean the specified <paramref name="library"/>
        /// </summary>
        /// <param name="library"></param>
        /// <param name="options">Import options</param>
        public void Clean(Isa5Library library, ImportOptions options)
        {
            // Removes every DPM network whose name is not in the XML, including ones
            // just reported as not changeable. ToArray snapshots before removal.
            var networksToRemove = library.Networks.OfType<Isa5DPMNetwork>().Where(n => !this.Collection.Any(xn => xn.Name == n.Name)).ToArray();
            foreach (var network in networksToRemove)
            {
                library.Networks.Remove(network);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents a <see cref="Isa5Connection"/> in the <see cref="XConfigurationReader"/>
    /// </summary>
    public class XConnection : XmlBase
    {
        /// <summary>
        /// Created lazily on first access of Parameters and bound to this element, so parameters
        /// added later land under this connection's XML node.
        /// </summary>
        XmlCollection<XConnectionParameter> _parameters;

        /// <summary>
        /// the name of the element in the XML document
        /// </summary>
        public override string ElementName
        {
            get { return "Connection"; }
        }

        /// <summary>
        /// The network name
        /// </summary>
        public string NetworkName
        {
            // Connections are matched to the project by this value on import and in Clean, so it
            // acts as the connection's key in the XML.
            get { return this.ReadAttribute(() => this.NetworkName); }
            set { this.WriteAttribute(() => this.NetworkName, value); }
        }

        /// <summary>
        /// Parameters : <see cref="XConnectionParameter"/>
        /// </summary>
        public XmlCollection<XConnectionParameter> Parameters
        {
            get
            {
                if (_parameters == null)
                {
                    _parameters = new XmlCollection<XConnectionParameter>(this.Element);
                }
                return _parameters;
            }
        }

        /// <summary>
        /// Export the specified <paramref name="connection"/>
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="options">Export options</param>
        public void Export(Isa5Connection connection, ExportOptions options)
        {
            // The network name is the only identity written for a connection; two connections on
            // networks with the same name cannot be told apart on import.
            this.NetworkName = connection.Network.Name;
            foreach (Isa5ConnectionConnectParameter connectionParameter in connection.ConnectionParameters)
            {
                var param = new XConnectionParameter();
                param.Export(connectionParameter, options);
                this.Parameters.Add(param);
            }
        }
        /// <summary>
        /// Import to the specified <paramref name="connection"/>
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="options">Import options</param>
        public void Import(Isa5Connection connection, ImportOptions options)
        {
            // Walks the project's parameters, not the XML's: XML parameters with no matching
            // project parameter are ignored, and project parameters absent from the XML keep their
            // current value.
            foreach (Isa5ConnectionConnectParameter connectionParameter in connection.ConnectionParameters)
            {
                // First match by name wins, so a duplicated parameter name in the XML only ever
                // applies its first occurrence.
                var c_connectionParameter = this.Parameters.FirstOrDefault(
                    p => p.Name == connectionParameter.ConnectionParameter.Name);
                if (c_connectionParameter != null)
                {
                    c_connectionParameter.Import(connectionParameter, options);
                }
            }
        }
    }

    /// <summary>
    /// Represents the collection of <see cref="Isa5Connection"/> in the <see cref="XConfigurationReader"/>
    /// </summary>    
    public class XConnections : XmlBase
    {
        /// <summary>
        /// Created lazily and bound to this element, so every connection added is written under the
        /// Connections node.
        /// </summary>
        XmlCollection<XConnection> _collection;

        /// <summary>
        /// Element name
        /// </summary>
        public override string ElementName
        {
            get { return "Connections"; }
        }

        /// <summary>
        /// Connections colelction
        /// </summary>
        public XmlCollection<XConnection> Collection
        {
            get
            {
                if (_collection == null)
                {
                    _collection = new XmlCollection<XConnection>(this.Element);
                }
                return _collection;
            }
        }

        /// <summary>
        /// Export to xml document
        /// </summary>
        /// <param name="config">Configuration to export</param>
        /// <param name="options">Export options</param>
        public void Export(Isa5Configuration config, ExportOptions options)
        {
            // Only Isa5Connection instances are exported; other connection types in the
            // configuration are skipped.
            foreach (var connection in config.Connections.OfType<Isa5Connection>())
            {
                var connectXml = new XConnection();
                connectXml.Export(connection, options);
                this.Collection.Add(connectXml);
            }
        }

        /// <summary>
        /// Import to a <paramref name="config"/>
        /// </summary>
        /// <param name="config"></param>
        /// <param name="options">Import options</param>
        public void Import(Isa5Configuration config, ImportOptions options)
        {
            foreach (var xConnection in this.Collection)
            {
                // Existing connections are matched by network name; only the first match is
                // updated if several share a name.
                var connection = config.Connections.OfType<Isa5Connection>().FirstOrDefault(c => c.Network.Name == xConnection.NetworkName);

                // connection is available in the configuration no need to recreate it
                if (connection != null)
                {
                    xConnection.Import(connection, options);
                    continue;
                }

                // check is specified network is available in libary
                var networkInLibrary = config.Library.Networks.OfType<Isa5DPMNetwork>().FirstOrDefault(n => n.Name == xConnection.NetworkName);
                // A missing connection is only created when a DPM network of that name exists in
                // the library; otherwise it is reported and skipped.
                if (networkInLibrary != null)
                {
                    // the specified network is available in library so create the connection 
                    // and the configure the contained parameters
                    connection = (Isa5Connection)networkInLibrary.CreateConnection(config);
                    // The network is assigned after creation and before the connection is added,
                    // so the added connection already refers to the library network.
                    connection.Network = networkInLibrary;
                    config.Connections.Add(connection);

                    // The new connection is added before its parameters are imported, so values
                    // are set on the instance the configuration holds.
                    xConnection.Import(connection, options);
                    continue;
                }

                // Failures are collected as messages instead of thrown, so one missing network
                // does not stop the remaining connections.
                options.Messages.Add(String.Format("Could not create the connection, the network {0} was not found", xConnection.NetworkName));
            }

            // clean connection that are not available in XML
            this.Clean(config, options);
        }

        /// <summary>
        /// Clean the specified <paramref name="config"/>
        /// </summary>
        /// <param name="config"></param>
        /// <param name="options">Import options</param>
        public void Clean(Isa5Configuration config, ImportOptions options)
        {
            // Materialised with ToArray before removing, because removing while enumerating
            // config.Connections would change the sequence being read. This covers only
            // Isa5Connection, the type that is exported, so any such connection whose network name
            // is absent from the XML is removed.
            var connectionsToRemove = config.Connections.OfType<Isa5Connection>().Where(e => e.Network != null && !this.Collection.Any(xe => xe.NetworkName == e.Network.Name)).ToArray();
            foreach (var connection in connectionsToRemove)
            {
                config.Connections.Remove(connection);
            }
        }
    }
}

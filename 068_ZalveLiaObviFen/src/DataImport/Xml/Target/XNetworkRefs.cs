/*
 * Keeps a target's Networks element in step with the target's connection infos, which link the
 * target to networks by name. Export writes one Network child for each connection info. Import
 * adds a connection info for each listed name the target lacks, looking the network up in the
 * library. Import never removes anything; Clean is a separate call that drops connections whose
 * network name is absent from the XML.
 */
using ZalveLia.ObviFen.Control.Iec61131;
using System.Xml.Linq;
using System.Collections.Generic;
using ZalveLia.ObviFen.DeviceManagement;
using System.Linq;
using static ZalveLia.ObviFen.ProjectStructure;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.ObviFen.DataImport.Xml.Target
  {
  public class XNetworkRefs : XmlBase
    {
    private XmlCollection<XNetworkRef> _collection;

    #region Implement Abstract Members
    public override string ElementName
      {
      get { return "Networks"; }
      }

    #endregion Implement Abstract Members

    #region Collection
    public XmlCollection<XNetworkRef> Collection
      {
      get
        {
        // Built on first access over the Element current at that moment and then cached, so
        // Element must be set before the first read.
        if (_collection == null)
          {
          _collection = new XmlCollection<XNetworkRef>(Element);
          }
        return _collection;
        }
      } 
    #endregion

    public void Export(Isa5Target target, ExportOptions options)
      {
      foreach (IAcfConnectionInfo connectionInfo in target.ConnectionInfos)
        {
        XNetworkRef xnetworkRef = new XNetworkRef();
        xnetworkRef.Name  = connectionInfo.NetworkInfo.Name;
        Collection.Add(xnetworkRef);
        }
      }

    public void Import(Isa5Library library, Isa5Target target, ImportOptions options )
      {

      foreach (XNetworkRef networkRef in Collection)
        {
        IAcfConnectionInfo connectionInfoFound = target.ConnectionInfos.FirstOrDefault(c => c.NetworkInfo.Name == networkRef.Name);

        // A name the target already links to is skipped, so importing twice adds no duplicates.
        if (connectionInfoFound == null)
          {
          Isa5NetworkInfo networkInfo = library.NetworksInfos.OfType<Isa5NetworkInfo>().FirstOrDefault(n => n.Name == networkRef.Name );
          if (networkInfo != null)
            {
            // The new connection is tied to the target and to the network through the TargetRow
            // and NetworkRow of its database row before it is added.
            Isa5ConnectionInfo connectionInfo = (Isa5ConnectionInfo)library.CreatePart(typeof (IAcfConnectionInfo));
            NetworkListRow dbRow = connectionInfo.GetRow();
            dbRow.TargetRow = target.GetRow();
            dbRow.NetworkRow = networkInfo.GetRow();
            target.ConnectionInfos.Add(connectionInfo);
            }
          else
            {
            // An unknown network name is not fatal: it is recorded in options.Messages and the
            // loop moves on.
            options.Messages.Add(string.Format("Could not add network {0} in target {1}", networkRef.Name, target.Name));
            }
          }

        }


      }

    public void Clean(Isa5Library library, Isa5Target target, ImportOptions options )
      {
      // Example: the XML lists A and B and the target has A and C, so only C is selected; ToArray
      // snapshots the selection before anything is removed.
      IAcfConnectionInfo[] toDelete = target.ConnectionInfos.Where(d => !Collection.Any(xd => xd.Name == d.NetworkInfo.Name)).ToArray();

      foreach (IAcfConnectionInfo connectionInfo in toDelete)
        {
        library.ConnectionInfos.Remove(connectionInfo);
        }
      }

    }
  }

/*
 * Synchronises a network's connection parameters with a ConnectionParameters XML element, matching
 * entries by Name. Export adds one child per parameter through XNetworkConnectionParameter.Export.
 * Import updates parameters whose names exist, creates missing ones through the network's
 * CreatePart, and then calls Clean to delete parameters the XML does not name. Example: with XML
 * {A, B} and network {B, C}, B is updated, A is created and C is removed.
 */
using System.Linq;
using ZalveLia.ObviFen.DeviceManagement;
using System.Xml.Linq;
using System.Collections.Generic;
using static ZalveLia.ObviFen.ProjectStructure;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.DataImport.Xml
  {
  public class XNetworkConnectionParameters : XmlBase
    {
    private XmlCollection<XNetworkConnectionParameter> _collection;

    #region Implement Abstract Members
    public override string ElementName
      {
      get { return "ConnectionParameters"; }
      }

    #endregion Implement Abstract Members

    #region Collection
    public XmlCollection<XNetworkConnectionParameter> Collection
      {
      get
        {
        // Created over Element on first access and cached afterwards.
        if (_collection == null)
          {
          _collection = new XmlCollection<XNetworkConnectionParameter>(Element);
          }
        return _collection;
        }
      } 
    #endregion

    public void Export(Isa5NetworkInfo networkInfo, ExportOptions options)
      {
      foreach (Isa5ConnectionParameter parameter in networkInfo.ConnectionParameters)
        {
        XNetworkConnectionParameter xis = new XNetworkConnectionParameter();
        xis.Export(parameter, options);
        Collection.Add(xis);
        }
      }

    public void Import(Isa5NetworkInfo networkInfo, ImportOptions options)
      {
      foreach (XNetworkConnectionParameter xParameter in Collection)
        {
        Isa5ConnectionParameter parameter = networkInfo.ConnectionParameters.FirstOrDefault(d => d.Name == xParameter.Name) as Isa5ConnectionParameter;
        if (parameter != null)
          {
          xParameter.Import(parameter, options);
          }
        else
          {
          // A new parameter is named and filled in before it joins the collection.
          parameter = (Isa5ConnectionParameter) networkInfo.CreatePart(typeof (IIsa5ConnectionParameter));
          parameter.Name = xParameter.Name;
          xParameter.Import(parameter, options);
          networkInfo.ConnectionParameters.Add(parameter);
          }
        }
      Clean(networkInfo);
      }

    public void Clean(Isa5NetworkInfo networkInfo)
      {
      // ToArray copies the entries to delete first, so removing them does not disturb the sequence
      // being enumerated.
      IIsa5ConnectionParameter[] toDelete = networkInfo.ConnectionParameters.Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();

      foreach (IIsa5ConnectionParameter parameter in toDelete)
        {
        networkInfo.ConnectionParameters.Remove(parameter);
        }
      }
    }
  }

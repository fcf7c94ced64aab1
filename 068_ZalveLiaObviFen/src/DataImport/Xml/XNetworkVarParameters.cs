/*
 * Synchronises a network's VarNetParaCollection with a VariableParameters XML element, matching by
 * Name. Export adds one child per parameter. Import updates matching parameters and creates
 * missing ones with CreatePart, adding each to the collection after XNetworkVarParameter.Import
 * has filled it in, name included. It then calls Clean, which removes every parameter whose name
 * is not in the XML.
 */
using ZalveLia.ObviFen.Control;
using static ZalveLia.ObviFen.ProjectStructure;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.ObviFen.DeviceManagement;
using System.Xml.Linq;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.DataImport.Xml
  {
  public class XNetworkVarParameters : XmlBase
    {
    private XmlCollection<XNetworkVarParameter> _collection;

    #region Implement Abstract Members
    public override string ElementName
      {
      get { return "VariableParameters"; }
      }

    #endregion Implement Abstract Members

    #region Collection
    public XmlCollection<XNetworkVarParameter> Collection
      {
      get
        {
        // Created over Element on first access and cached afterwards.
        if (_collection == null)
          {
          _collection = new XmlCollection<XNetworkVarParameter>(Element);
          }
        return _collection;
        }
      } 
    #endregion

    public void Export(Isa5NetworkInfo networkInfo, ExportOptions options)
      {
      foreach (Isa5VarNetPara parameter in networkInfo.VarNetParaCollection)
        {
        XNetworkVarParameter xis = new XNetworkVarParameter();
        xis.Export(parameter, options);
        Collection.Add(xis);
        }
      }

    public void Import(Isa5NetworkInfo networkInfo, ImportOptions options)
      {
      foreach (XNetworkVarParameter xParameter in Collection)
        {
        // FirstOrDefault takes the first parameter with that name, so when names repeat only the
        // first is updated.
        Isa5VarNetPara parameter = networkInfo.VarNetParaCollection.FirstOrDefault(d => d.Name == xParameter.Name) as Isa5VarNetPara;
        if (parameter != null)
          {
          xParameter.Import(parameter, options);
          }
        else
          {
          parameter = (Isa5VarNetPara) networkInfo.CreatePart(typeof (IIsa5VarNetPara));
          xParameter.Import(parameter, options);
          networkInfo.VarNetParaCollection.Add(parameter);
          }
        }
      Clean(networkInfo);
      }

    public void Clean(Isa5NetworkInfo networkInfo)
      {
      // Example: XML {X} with network {X, Y} selects Y; the array snapshot keeps the removals from
      // changing the sequence being walked.
      IIsa5VarNetPara[] toDelete =
        networkInfo.VarNetParaCollection.Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();

      foreach (IIsa5VarNetPara parameter in toDelete)
        {
        networkInfo.VarNetParaCollection.Remove(parameter);
        }
      }
    }
  }

/*
 * Maps one Network XML element, whose Name attribute refers to a network by its name.
 */
namespace ZalveLia.ObviFen.DataImport.Xml.Target
  {
  public class XNetworkRef : XmlBase
    {
    public override string ElementName
      {
      get { return "Network"; }
      }

    public string Name
      {
      get { return ReadAttribute<string>(() => Name); }
      set { WriteAttribute(() => Name, value); }
      }

    }
  }

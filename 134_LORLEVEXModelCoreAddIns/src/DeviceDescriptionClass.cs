using System;
using LORLEVEX.Utilities;
using System.Xml;
using LORLEVEX.Model.Core.AddIns.Properties;

namespace LORLEVEX.Model.Core.AddIns
{
  /// <summary>
  /// Puts an object in the Online Database to manage the device information data.
  /// Notes: This Guid should be a constant and is used to find the catalog for this value.
  ///        Each table in the database must have one object of its type.  This tells the database what data to read.
  /// </summary>
  internal class DeviceDescriptionClass : ModuleData, IDeviceDescriptionClass
  {
    /// <summary>
    /// Is this data type supported?
    /// </summary>
    public override bool IsSupported
    {
      get { return true; }
    }

    /// <summary>
    /// Constructor.  This takes care of the "this is my type" Guid.
    /// </summary>
    public DeviceDescriptionClass()
      : base(new Guid(IDeviceDescriptionClassGuid))
    {
    }

    #region Module Methods (allows the Validation Framework to find the modules)

    // Gets or sets the Catalog data with error checking on the set statement.
    private DeviceDescriptionCatalogData CatalogData
    {
      get { return m_catalogData; }
      set
      {
        if (value.IsNull())
        {
          throw new ArgumentNullException();
        }
        m_catalogData = value;
      }
    }

    // The catalog data we edit.
    private DeviceDescriptionCatalogData m_catalogData = new DeviceDescriptionCatalogData();

    // This class does not support Changing Data (Control) interfaces
    public override bool TryGetChangingData(string pathId, out IChangingData changingData)
    {
      changingData = null;
      return false;
    }

    // This is the module version.
    protected override System.Version ObjectVersion
    {
      get { return Version1; }
    }

    // Initialization only reports the module version.
    protected override System.Version Initialize(TaskToken token)
    {
      return ObjectVersion;
    }
    #endregion

    #region ModuleData Methods (Allows caching to find the modules)

    protected override CacheableObject CloneWithoutData()
    {
      return new DeviceDescriptionClass();
    }

    #endregion

    /// <summary>
    /// The Guid that identifies this data type.
    /// </summary>
    internal const string IDeviceDescriptionClassGuid = "739F0C16-ABDF-4FCF-8C77-AA335C9CF092";

    #region Centralized Adapters

    /// <summary>
    /// The static constructor registers the adapter once per AppDomain, the first time this type is
    /// touched. Catalog loading depends on that entry being in Adapters.CatalogAdapters for this
    /// type.
    /// </summary>
    static DeviceDescriptionClass()
    {
      // Needed to translate the descriptive XML into the data class. Add this to the Adapters dictionary.
      Adapters.CatalogAdapters[typeof(DeviceDescriptionClass)] = new Adapter();
    }

    /// <summary>
    /// Moves catalog data between the XML description and the DeviceDescriptionClass instance.
    /// </summary>
    private class Adapter : ICatalogAdapter
    {
      /// <summary>
      /// Set the data. The target manager stores the value in a private member. 
      /// </summary>
      /// <param name="auxData">Object created by the GetCatalogData() method.</param>
      /// <param name="target">This is the target manager.</param>
      public void SetCatalogData(object auxData, object target)
      {
        DeviceDescriptionClass targetObj = (DeviceDescriptionClass)target;
        // A null auxData reaches the CatalogData setter and throws ArgumentNullException. Any
        // other type fails the cast.
        targetObj.CatalogData = (DeviceDescriptionCatalogData)auxData;
      }

      /// <summary>
      /// Acts as a buffer to avoid constant re-parsing of the description XML. 
      /// </summary>
      /// <param name="sourceData">XML resource piece that describes the data type.</param>
      /// <returns>Object that will be sent back into the target manager's "SetCatalogData()".</returns>
      public object GetCatalogData(System.Xml.XmlNode sourceData)
      {
        // Parse the data into the value buffer
        DeviceDescriptionCatalogData tempCatalogData = new DeviceDescriptionCatalogData();
        // Child elements with other names are skipped, so unknown sections do not stop parsing.
        foreach (System.Xml.XmlNode childNode in sourceData)
        {
          switch (childNode.Name)
          {
            case "Description":
              foreach (XmlNode localNode in childNode)
              {
                // Every child element must have a CultureName attribute, or the Value access
                // throws.
                var cultureName = localNode.Attributes["CultureName"].Value;
                // InnerXml keeps any markup inside the element as text, so entities stay escaped.
                var text = localNode.InnerXml;
                // Dictionary.Add throws on a duplicate CultureName within one section.
                tempCatalogData.DescriptionDictionary.Add(cultureName, text);
              }
              break;
            case "AdditionalDescription":
              foreach (XmlNode localNode in childNode)
              {
                var cultureName = localNode.Attributes["CultureName"].Value;
                var text = localNode.InnerXml;
                tempCatalogData.AdditionalDescriptionDictionary.Add(cultureName, text);
              }
              break;
            case "Keywords":
              foreach (XmlNode localNode in childNode)
              {
                var cultureName = localNode.Attributes["CultureName"].Value;
                var text = localNode.InnerXml;
                tempCatalogData.KeywordsDictionary.Add(cultureName, text);
              }
              break;
          }
        }
        return tempCatalogData;
      }

      /// <summary>
      /// Get the catalog value from the target
      /// </summary>
      /// <param name="target">Target is the target manager.</param>
      public object GetCatalogData(object target)
      {
        DeviceDescriptionClass targetObj = (DeviceDescriptionClass)target;
        return targetObj.CatalogData;
      }
    }
    #endregion

    #region Versioning

    /// <summary>
    /// The first version we expect to work with.
    /// </summary>
    public static readonly System.Version Version1 = new System.Version(0, 0);

    #endregion

    /// <summary>
    /// Description of this addin. This is part of the catalog description for this object.
    /// </summary>
    public override string Description
    {
      get
      {
        return Resources.DeviceDescription_Description;
      }
    }
  }
}

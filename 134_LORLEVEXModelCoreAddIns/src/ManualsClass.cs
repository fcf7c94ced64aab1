using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using System.Xml;
using LORLEVEX.Model.Core.AddIns.Properties;
using System.Globalization;
using System.IO;

namespace LORLEVEX.Model.Core.AddIns
{
  /// <summary>
  /// Puts an object in the Online Database to manage the manual data.
  /// Notes: This Guid should be a constant and is used to find the catalog for this value.
  ///        Each table in the database must have one object of its type.  This tells the database what data to read.
  /// </summary>
  public class ManualsClass : ModuleData, IManualsClass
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
    public ManualsClass()
      : base(new Guid(IManualsClassGuid))
    {
    }

    #region Module Methods (allows the Validation Framework to find the modules)

    /// <summary>
    /// The Guid that identifies this data type.
    /// </summary>
    internal const string IManualsClassGuid = "2AD6E144-C481-4C7F-8CD4-2961010C8DAC";

    // Gets or sets the Catalog data with error checking on the set statement.
    private ManualsCatalogData CatalogData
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
    private ManualsCatalogData m_catalogData = new ManualsCatalogData();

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
      return new ManualsClass();
    }

    #endregion

    #region Centralized Adapters

    /// <summary>
    /// The static constructor registers the adapter once per AppDomain, the first time this type is
    /// touched. Catalog loading depends on that entry in Adapters.CatalogAdapters.
    /// </summary>
    static ManualsClass()
    {
      // Needed to translate the descriptive XML into the data class. Add this to the Adapters dictionary.
      Adapters.CatalogAdapters[typeof(ManualsClass)] = new Adapter();
    }

    private class Adapter : ICatalogAdapter
    {
      /// <summary>
      /// Set the data. The target manager stores the value in a private member. 
      /// </summary>
      /// <param name="auxData">Object created by the GetCatalogData() method.</param>
      /// <param name="target">This is the target manager.</param>
      public void SetCatalogData(object auxData, object target)
      {
        ManualsClass targetObj = (ManualsClass)target;
        targetObj.CatalogData = (ManualsCatalogData)auxData;
      }

      /// <summary>
      /// Acts as a buffer to avoid constant re-parsing of the description XML. 
      /// </summary>
      /// <param name="sourceData">XML resource piece that describes the data type.</param>
      /// <returns>Object that will be sent back into the target manager's "SetCatalogData()".</returns>
      public object GetCatalogData(System.Xml.XmlNode sourceData)
      {
        // Parse the data into the value buffer
        ManualsCatalogData tempCatalogData = new ManualsCatalogData();
        // Each child of sourceData is one manual. Each of its children is one culture's variant,
        // which becomes one dictionary entry.
        foreach (System.Xml.XmlNode listNode in sourceData)
        {
          Dictionary<string, ManualText> tempDictionary = new Dictionary<string, ManualText>();
          foreach (XmlNode childNode in listNode)
          {
            ManualText text = new ManualText();
            // CultureName, Filename and MenuText are all required attributes. If one is missing,
            // the Value access throws.
            text.CultureName = childNode.Attributes["CultureName"].Value;
            text.Filename = childNode.Attributes["Filename"].Value;
            text.MenuText = childNode.Attributes["MenuText"].Value;
            // Dictionary.Add throws when one manual has two variants with the same CultureName.
            tempDictionary.Add(text.CultureName, text);
          }
          tempCatalogData.ManualList.Add(tempDictionary);
        }
        return tempCatalogData;
      }

      /// <summary>
      /// Get the catalog value from the target
      /// </summary>
      /// <param name="target">Target is the target manager.</param>
      public object GetCatalogData(object target)
      {
        ManualsClass targetObj = (ManualsClass)target;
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
        return Resources.Manuals_Description;
      }
    }

    /// <summary>
    /// Gives the number of manuals held by this entity.
    /// </summary>
    public int NumberOfManuals
    {
      get
      {
        // This counts manuals, not culture variants, so valid indexes for GetFilepath and
        // GetMenuText run from 0 to this value minus 1.
        return CatalogData.ManualList.Count;
      }
    }

    /// <summary>
    /// Gives the path of the manual for a given menu number and current locale.
    /// </summary>
    /// <param name="manualNumber">the index of the manual</param>
    /// <returns></returns>
    public string GetFilepath(int manualNumber)
    {
      // The help folder is fixed under Common Program Files, the same base that
      // ManualText.FilePath uses.
      string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\Fenlevio\\Help\\";
      string fileName = string.Empty;
      // The culture order matches GetMenuText. The difference is that a culture is accepted only
      // if its file exists on disk; otherwise the next culture is tried.
      string iString = GetNeutralCultureName();
      // An index outside 0..NumberOfManuals-1 throws ArgumentOutOfRangeException from the list
      // indexer.
      if (CatalogData.ManualList[manualNumber].ContainsKey(CultureInfo.CurrentUICulture.Name))
      {
        fileName = path + CatalogData.ManualList[manualNumber][CultureInfo.CurrentUICulture.Name].Filename;
        if (File.Exists(fileName)) return fileName;
      }
      if (CatalogData.ManualList[manualNumber].ContainsKey(iString))
      {
        fileName = path + CatalogData.ManualList[manualNumber][iString].Filename;
        if (File.Exists(fileName)) return fileName;
      }
      if (CatalogData.ManualList[manualNumber].ContainsKey("en-US"))
      {
        fileName = path + CatalogData.ManualList[manualNumber]["en-US"].Filename;
        if (File.Exists(fileName)) return fileName;
      }
      if (CatalogData.ManualList[manualNumber].ContainsKey("en"))
      {
        fileName = path + CatalogData.ManualList[manualNumber]["en"].Filename;
        if (File.Exists(fileName)) return fileName;
      }
      // Returns null when no culture has an existing file, even if entries with that culture are
      // present.
      return null;
    }

    private static string GetNeutralCultureName()
    {
      string cultureName;
      CultureInfo c = CultureInfo.CurrentUICulture.GetNeutralCulture();

      if (c.IsNeutralCulture)
        cultureName = c.Name;
      else
        cultureName = "en";

      return cultureName;
    }

    /// <summary>
    /// Gives the menu text of a manual for a given menu number and current locale.
    /// </summary>
    /// <param name="manualNumber"></param>
    /// <returns></returns>
    public string GetMenuText(int manualNumber)
    {
      string iString = GetNeutralCultureName();
      // The fallback is the exact UI culture, then the neutral culture, then "en-US", then "en".
      // No file check is made here, so the menu text can come from a different culture than the
      // path that GetFilepath returns.
      if (CatalogData.ManualList[manualNumber].ContainsKey(CultureInfo.CurrentUICulture.Name))
        return CatalogData.ManualList[manualNumber][CultureInfo.CurrentUICulture.Name].MenuText;
      if (CatalogData.ManualList[manualNumber].ContainsKey(iString))
        return CatalogData.ManualList[manualNumber][iString].MenuText;
      if (CatalogData.ManualList[manualNumber].ContainsKey("en-US"))
        return CatalogData.ManualList[manualNumber]["en-US"].MenuText;
      if (CatalogData.ManualList[manualNumber].ContainsKey("en"))
        return CatalogData.ManualList[manualNumber]["en"].MenuText;
      return null;
    }
  }
}

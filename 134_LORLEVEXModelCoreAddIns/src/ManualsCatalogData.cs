using System.Collections.Generic;
using LORLEVEX.Utilities;
using System.Globalization;

namespace LORLEVEX.Model.Core.AddIns
{
  /// <summary>
  /// Holds info about the manual catalog.  This is held in an API to allow us to more easy upgrade the catalog.
  /// </summary>
  public class ManualsCatalogData : FreezableBase
  {

    #region ManualsCatalogData Members

    /// <summary>
    /// A list of the manual IDictionaries.  The IDictionaries use the culture name (culture.Name) as a key to find
    /// the embedded filename and title.
    /// </summary>
    public IList<IDictionary<string, ManualText>> ManualList
    {
      get { return m_manualList; }
    }

    /// <summary>
    /// List of manuals.
    /// </summary>
    private IList<IDictionary<string, ManualText>> m_manualList = new List<IDictionary<string, ManualText>>();

    #endregion

    #region Public Accessors

    /// <summary>
    /// Convenience routine to return the right Manual object based on the current locale.
    /// </summary>
    /// <param name="manualDictionary">key/value pairs where the key is a culture.Name and the value is a ManualText object.</param>
    /// <returns>A ManualText object that holds the filename and title for the manual.</returns>
    public ManualText GetManual(IDictionary<string, ManualText> manualDictionary)
    {
      // The fallback order is the exact UI culture, then its neutral culture, then "en-US", then
      // "en". For a UI culture of "de-AT" the keys tried are "de-AT", "de", "en-US" and "en".
      string iString = GetNeutralCultureName();
      if (manualDictionary.ContainsKey(CultureInfo.CurrentUICulture.Name))
        return manualDictionary[CultureInfo.CurrentUICulture.Name];
      if (manualDictionary.ContainsKey(iString))
        return manualDictionary[iString];
      if (manualDictionary.ContainsKey("en-US"))
        return manualDictionary["en-US"];
      if (manualDictionary.ContainsKey("en"))
        return manualDictionary["en"];
      // Returns null when none of the fallback cultures is present, including for an empty
      // dictionary.
      return null;
    }

    private static string GetNeutralCultureName()
    {
      string cultureName;
      // For the invariant culture the neutral culture is not neutral, so "en" is used instead.
      CultureInfo c = CultureInfo.CurrentUICulture.GetNeutralCulture();

      if (c.IsNeutralCulture)
        cultureName = c.Name;
      else
        cultureName = "en";

      return cultureName;
    }
    #endregion

    #region IFreezable Members

    //Turn all the IDictionaries into ReadOnlyDictionaries
    protected override void OnFrozen()
    {
      base.OnFrozen();
      // Each inner dictionary is wrapped first, then the list, because once the list is read-only
      // its items can no longer be replaced.
      for (int i = 0; i < m_manualList.Count; i++)
        this.m_manualList[i] = this.m_manualList[i].AsReadOnly();
      this.m_manualList = this.m_manualList.AsReadOnly();


    }

    public override IFreezable CloneUnfrozen()
    {
      ManualsCatalogData theClone = new ManualsCatalogData();
      foreach (IDictionary<string, ManualText> manualDictionary in this.m_manualList)
      {
        // Each inner dictionary is copied, so the clone's manuals can be edited without touching
        // the frozen original.
        theClone.m_manualList.Add(new Dictionary<string, ManualText>(manualDictionary));
      }
      return theClone;
    }

    #endregion
  }
}

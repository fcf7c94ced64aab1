using System.Collections.Generic;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.AddIns
{
  /// <summary>
  /// Hold info about the device description catalog entry.  So we can easy add more entries without causing cataglog backwards-compatiblity problems.
  /// </summary>
  internal class DeviceDescriptionCatalogData : FreezableBase, IDeviceDescriptionCatalogData
  {
    #region IDeviceDescriptionCatalogData Members

    /// <summary>
    /// Description texts keyed by culture name.
    /// </summary>
    public IDictionary<string, string> DescriptionDictionary { get; private set; }

    /// <summary>
    /// Additional description texts keyed by culture name.
    /// </summary>
    public IDictionary<string, string> AdditionalDescriptionDictionary { get; private set; }

    /// <summary>
    /// Keywords keyed by culture name.
    /// </summary>
    public IDictionary<string, string> KeywordsDictionary { get; private set; }

    /// <summary>
    /// Default constructor
    /// </summary>
    public DeviceDescriptionCatalogData()
    {
      // Each dictionary starts empty and writable so the catalog parser can add entries before the
      // object is frozen.
      DescriptionDictionary = new Dictionary<string, string>();
      AdditionalDescriptionDictionary = new Dictionary<string, string>();
      KeywordsDictionary = new Dictionary<string, string>();
    }

    #endregion

    #region IFreezable Members

    protected override void OnFrozen()
    {
      base.OnFrozen();
      // After freezing, the three properties hold read-only wrappers, so any caller that kept a
      // reference from before freezing still sees the writable dictionaries.
      DescriptionDictionary = this.DescriptionDictionary.AsReadOnly();
      AdditionalDescriptionDictionary = this.AdditionalDescriptionDictionary.AsReadOnly();
      KeywordsDictionary = this.KeywordsDictionary.AsReadOnly();
    }

    /// <summary>
    /// Copies each dictionary into a new writable one, so edits to the clone never reach the frozen
    /// original. Keys and text strings are shared, but strings cannot be changed.
    /// </summary>
    public override IFreezable CloneUnfrozen()
    {
      return new DeviceDescriptionCatalogData()
      {
        DescriptionDictionary = new Dictionary<string, string>(this.DescriptionDictionary),
        AdditionalDescriptionDictionary = new Dictionary<string, string>(this.AdditionalDescriptionDictionary),
        KeywordsDictionary = new Dictionary<string, string>(this.KeywordsDictionary)
      };
    }

    #endregion
  }
}

namespace LORLEVEX.Model.Core.Iuxml
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using LORLEVEX.Utilities;
  using LORLEVEX.Utilities.Message;

  /// <summary>
  /// Base class for objects containing a set of module data (either use <see cref="ModuleDataStore"/> or <see
  /// cref="ModuleStore"/>.
  /// </summary>
  public abstract class BaseDataSetStore : UdcStore
  {

    /// <summary>
    /// Constructor used by derived implementations
    /// </summary>
    /// <param name="package">The <see cref="PackageManager2"/> containing the data set</param>
    internal BaseDataSetStore(PackageManager2 package)
      : base(package)
    {
    }

    /// <summary>
    /// Try to load the part file for the given packageId
    /// </summary>
    /// <param name="id">The packageId of the file</param>
    /// <param name="defaultType">The default <see cref="RecordTypes"/> to load from the file</param>
    /// <param name="header">The <see cref="UdcStoreHeader"/> for the file</param>
    /// <returns>true if loaded successfully</returns>
    public bool TryGetModuleDataHeader(Guid id, RecordTypes defaultType, out UdcStoreHeader header)
    {
      // A null header means the part is missing or could not be read; the out value is then null
      // and the method returns false.
      header = TryLoadHeader(GetPartName(id), defaultType);
      return header.IsNotNull();
    }

    /// <summary>
    /// Retrieves the <see cref="ModuleRecordInfo"/> for this store
    /// </summary>
    /// <param name="defaultType">The default record type to retrieve</param>
    /// <param name="adapters">The iuxml adapters used to load the records</param>
    /// <returns></returns>
    public abstract ModuleRecordInfo GetModuleRecordInfo(RecordTypes defaultType, IReadOnlyDictionary<Guid, IBaseIuxmlAdapter> adapters);

    /// <summary>
    /// Try to load the part file for the given packageId
    /// </summary>
    /// <param name="id">The packageId of the file</param>
    /// <param name="defaultType">The default <see cref="RecordTypes"/> to load from the file</param>
    /// <param name="dataAdapter">The <see cref="IBaseIuxmlAdapter"/> to load the data with</param>
    /// <param name="header">The <see cref="UdcStoreHeader"/> for the file</param>
    /// <param name="data">The actual data objects</param>
    /// <returns>true if loaded successfully</returns>
    public bool TryGetModuleData(Guid id, RecordTypes defaultType, IBaseIuxmlAdapter dataAdapter, out UdcStoreHeader header, out RecordInfo data)
    {
      // An empty core is passed because module data parts carry no core section of their own.
      var core = new UdcStoreEmpty();
      bool success = TryLoadXmlFileInfo(GetPartName(id), defaultType, dataAdapter, out header, core, out data);
      // Loaded records are frozen before they are returned, so callers receive them read-only; on
      // failure data may be null and nothing is frozen.
      if (data.IsNotNull()) {
        data.Freeze();
      }

      return success;
    }

    /// <summary>
    /// Clears all module data in this store
    /// </summary>
    public void ClearModuleData()
    {
      // Only files whose names map to a module data id are removed; the header part and any other
      // files in the package stay in place.
      var files = Package.GetFilesInDirectory(string.Empty);
      foreach (var file in files) {
        if (TryGetModuleDataIdForPart(file, out _)) {
          Package.RemoveFile(file);
        }
      }
    }

    /// <summary>
    /// Gets the packageIds for all of the files in the store
    /// </summary>
    /// <returns>The list of packageIds</returns>
    public List<Guid> GetAllModuleData()
    {
      var moduleDataIds = new List<Guid>();
      var files = Package.GetFilesInDirectory(string.Empty);
      foreach (var file in files) {
        if (TryGetModuleDataIdForPart(file, out var id)) {
          moduleDataIds.Add(id);
        }
      }

      return moduleDataIds;
    }

    /// <summary>
    /// Loads the given input data store into this one, merging data if appropriate. If called with mergeData == false then replaces itself
    /// </summary>
    /// <param name="inputStore">The store to load the data from</param>
    /// <param name="mergeData">true to merge this data, false to clear this store first</param>
    /// <returns>True if any data was loaded</returns>
    protected bool LoadData(BaseDataSetStore inputStore, bool mergeData)
    {
      // Without merging, this store is cleared first and every input part is copied regardless of
      // version.
      bool replaceBaseData = false;
      bool dataLoaded = false;

      // Determines whether the base data should be replaced
      if (!mergeData) {
        replaceBaseData = true;
        ClearModuleData();
      }
      else {
        // When merging, the header is copied only if the input has it and either this store lacks
        // it or the input version is strictly greater.
        replaceBaseData = IsInputVersionHigherOrNew(inputStore, GetHeaderPartName());
      }

      // Loads the base data
      if (replaceBaseData) {
        dataLoaded = true;
        // The header is read from the input store under the header part name of this store, so
        // both stores are expected to use the same header name.
        using (var stream = inputStore.Package.TryReadPartDynamic(GetHeaderPartName())) {
          Package.WriteXml(GetHeaderPartName(), stream);
        }
      }

      // Load the module data
      foreach (var moduleDataId in inputStore.GetAllModuleData()) {
        // The same part name is used in both packages, so a module data id maps to one path on
        // each side.
        var path = GetPartName(moduleDataId);

        bool replaceData = false;
        // Determine if the input data should replace the existing data
        if (!mergeData) {
          replaceData = true;
        }
        else {
          // Equal versions keep the existing part; only a strictly higher input version, or a part
          // missing here, replaces it.
          replaceData = IsInputVersionHigherOrNew(inputStore, path);
        }

        // if input data higher than current or this is the only data return the input data
        if (replaceData) {
          dataLoaded = true;

          using (var stream = inputStore.Package.TryReadPartDynamic(path)) {
            Package.WriteXml(path, stream);
          }
        }
      }

      // False means neither the header nor any module data part was copied, for example when
      // merging into a store that is already as new or newer.
      return dataLoaded;
    }

    /// <summary>
    /// determines if the storeToLoad should replace the parts in this store, false if storeToLoad doesn't contain this part
    /// </summary>
    /// <param name="inputStore">the data to load into this store</param>
    /// <param name="path">the path of the part to check</param>
    /// <returns>true if inputStore should overwrite this one, false otherwise</returns>
    private bool IsInputVersionHigherOrNew(BaseDataSetStore inputStore, string path)
    {
      // RecordTypes.None is passed because only the version is compared here, not the records.
      UdcStoreHeader loadedHeader = inputStore.TryLoadHeader(path, RecordTypes.None);

      // if there isn't any data in the file to load, just return
      if (loadedHeader.IsNull()) {
        return false;
      }

      UdcStoreHeader currentData = TryLoadHeader(path, RecordTypes.None);

      // if we don't have this part, just load the data from the new store
      if (currentData.IsNull()) {
        return true;
      }

      // Example: input version 2.1 against current 2.0 replaces the part, while 2.0 against 2.0
      // keeps the current one.
      return loadedHeader.Version > currentData.Version;
    }

    /// <summary>
    /// Loads the record info for all of the modules in the current set
    /// </summary>
    /// <param name="defaultType">The default record type to load</param>
    /// <param name="adapters">The iuxml adapters used to load the records</param>
    /// <returns>The record info</returns>
    protected ModuleRecordInfo GetAllModuleDataRecords(RecordTypes defaultType, IReadOnlyDictionary<Guid, IBaseIuxmlAdapter> adapters)
    {
      var record = new ModuleRecordInfo();
      GetAllModuleDataRecords(record, defaultType, adapters);
      return record;
    }

    /// <summary>
    /// Loads the record info for all of the modules in the current set
    /// </summary>
    /// <param name="toPopulate">The record info to populate with data</param>
    /// <param name="defaultType">The default record type to load</param>
    /// <param name="adapters">The iuxml adapters used to load the records</param>
    protected void GetAllModuleDataRecords(ModuleRecordInfo toPopulate, RecordTypes defaultType, IReadOnlyDictionary<Guid, IBaseIuxmlAdapter> adapters)
    {
      var ids = GetAllModuleData();
      foreach (var id in ids) {
        // Ids without a matching adapter, or whose part fails to load, are skipped silently and
        // never added to the result.
        if (adapters.TryGetValue(id, out var adapter)
            && TryGetModuleData(id, defaultType, adapter, out _, out var data)) {
          // Add throws if the dictionary already holds this id, so toPopulate must not already
          // contain records for these ids.
          toPopulate.ModuleDataRecords.Add(id, data);
        }
      }
    }

    /// <summary>
    /// Sets all module record info for a specified module
    /// </summary>
    /// <param name="dataRecords">The module data collection, used to get type and ids of module data</param>
    /// <param name="moduleId">The module Id that the module data belongs to</param>
    /// <param name="defaultType">The default record type to save</param>
    /// <param name="record">The record info to save</param>
    /// <param name="adapters">The iuxml adapters used to save the records</param>
    protected void SetAllModuleRecordInfo(IModuleDataCollection dataRecords, ModuleId moduleId, RecordTypes defaultType, ModuleRecordInfo record, IReadOnlyDictionary<Guid, IBaseIuxmlAdapter> adapters)
    {
      Guard.ArgumentNotNull(dataRecords, nameof(dataRecords));
      Guard.ArgumentNotNull(moduleId, nameof(moduleId));
      Guard.ArgumentNotNull(record, nameof(record));
      Guard.ArgumentNotNull(adapters, nameof(adapters));

      foreach (var data in record.ModuleDataRecords) {
        // Null records and records still at Math2.Version0 are not written, and neither are
        // records without an adapter.
        if (data.Value.IsNotNull() && data.Value.Version != Math2.Version0 &&
            adapters.TryGetValue(data.Key, out var adapter)) {

          // A record whose id is not in the module data collection is logged and skipped, because
          // its type is needed for the part header.
          if (!dataRecords.TryGetValue(data.Key, out var modData)) {
            Logger.Instance.Warn("Trying to save data for missing ModuleData");
            continue;
          }
          // The runtime type of the module data goes into the part header, not the declared
          // interface type.
          SetData(modData.GetType(), moduleId, data.Key, adapter, data.Value, defaultType);
        }
      }
    }

    /// <summary>
    /// Writes the data to the package
    /// </summary>
    /// <param name="moduleDataType">The type of the ModuleData being saved</param>
    /// <param name="moduleDataId">The <see cref="ModuleId"/> of the owning module</param>
    /// <param name="moduleDataGuid">The guid of the module data record</param>
    /// <param name="dataAdapter">The adapter to save the data with</param>
    /// <param name="data">The data to save</param>
    /// <param name="defaultDataType">The default <see cref="RecordTypes"/> to save the data as</param>
    public void SetData(Type moduleDataType, ModuleId moduleDataId, Guid moduleDataGuid, IBaseIuxmlAdapter dataAdapter, RecordInfo data, RecordTypes defaultDataType)
    {
      // The argument name passed to the guard is "moduleData" rather than the parameter name, so
      // the exception reports that name.
      Guard.ArgumentNotNull(moduleDataType, "moduleData");
      Guard.ArgumentNotNull(moduleDataId, nameof(moduleDataId));
      Guard.ArgumentNotNull(dataAdapter, nameof(dataAdapter));
      Guard.ArgumentNotNull(data, nameof(data));

      // The part header takes its version from the record, which is what IsInputVersionHigherOrNew
      // compares when stores are merged.
      var header = UdcStoreHeader.LoadAsPart(moduleDataType, moduleDataId, moduleDataGuid, data.Version, defaultDataType);
      var outCore = new UdcStoreEmpty();
      SetFile(GetPartName(moduleDataGuid), header, defaultDataType, outCore, dataAdapter, data);
    }

    /// <summary>
    /// Writes the module data to the package
    /// </summary>
    /// <param name="moduleData">The module data to save</param>
    /// <param name="dataAdapter">The adapter to save the data with</param>
    /// <param name="data">The data to save</param>
    public void SetModuleDataDB(IModuleData moduleData, IDefinitionIuxmlAdapter dataAdapter, RecordInfo data)
    {
      Guard.ArgumentNotNull(moduleData, nameof(moduleData));
      Guard.ArgumentNotNull(dataAdapter, nameof(dataAdapter));
      Guard.ArgumentNotNull(data, nameof(data));

      // Database data is always saved with RecordTypes.Database, whatever record type the caller
      // uses elsewhere.
      var header = UdcStoreHeader.LoadAsPart(moduleData, data.Version, RecordTypes.Database);
      var outCore = new UdcStoreEmpty();
      SetFile(GetPartName(moduleData.DataGuid), header, RecordTypes.Database, outCore, dataAdapter, data);
    }
  }
}

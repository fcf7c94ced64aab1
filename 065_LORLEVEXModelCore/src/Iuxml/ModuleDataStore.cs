namespace LORLEVEX.Model.Core.Iuxml
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using LORLEVEX.Utilities;

  /// <summary>
  /// Object representation of a set of module data
  /// </summary>
  /// <seealso cref="BaseDataSetStore" />
  public class ModuleDataStore : BaseDataSetStore
  {
    /// <summary>
    /// Constructor used by derived classes
    /// </summary>
    /// <param name="package">The package with the set of module data</param>
    internal ModuleDataStore(PackageManager2 package)
      : base(package)
    {
    }

    /// <summary>
    /// Writes the header file for this set of module data
    /// </summary>
    /// <param name="moduleData">The ModuleData that this belongs to</param>
    /// <param name="fileName">The file name of the module data</param>
    /// <param name="version">The module data version to use</param>
    /// <param name="recordType">The type of record being saved</param>
    internal void SetHeaderFile(IModuleData moduleData, string fileName, Version version, RecordTypes recordType)
    {
      // The core records the data guid and file name so the header can be matched to its module
      // data when read back.
      var core = new UdcHeaderStoreModuleDataCore(){ DataGuid = moduleData.DataGuid, FileName = fileName};
      SetHeaderFile(UdcStoreHeader.LoadAsHeader(moduleData, version, recordType), recordType, core);
    }

    /// <summary>
    /// Writes the header file for this set of module data
    /// </summary>
    /// <param name="id">The module data <see cref="ModuleId"/></param>
    /// <param name="moduleType">The module data <see cref="System.Type"/></param>
    /// <param name="moduleGuid">The module data <see cref="Guid"/></param>
    /// <param name="fileName">The file name of the module data</param>
    /// <param name="version">The module data version to use</param>
    /// <param name="recordType">The type of record being saved</param>
    internal void SetHeaderFile(ModuleId id, Type moduleType, Guid moduleGuid, string fileName, Version version, RecordTypes recordType)
    {
      var core = new UdcHeaderStoreModuleDataCore(){ DataGuid = moduleGuid, FileName = fileName};
      SetHeaderFile(UdcStoreHeader.LoadAsHeader(moduleType, version, id, recordType), recordType, core);
    }

    /// <summary>
    /// Loads the header file for this set of module data
    /// </summary>
    /// <param name="defaultType">The default record type to load from the file</param>
    /// <param name="header">The <see cref="UdcStoreHeader"/> from the file</param>
    /// <param name="core">The information about the element in the core file</param>
    public void GetHeaderFile(RecordTypes defaultType, out UdcStoreHeader header, out UdcHeaderStoreModuleDataCore core)
    {
      core = new UdcHeaderStoreModuleDataCore();
      // A null adapter loads only the header and core sections; no record data is read from the
      // header part.
      TryLoadXmlFileInfo(GetHeaderPartName(), defaultType, null, out header, core, out _);
    }

    /// <summary>
    /// Loads the given input data store into this one, merging data if appropriate. If called with mergeData == false then replaces itself
    /// </summary>
    /// <param name="inputStore">The store to load the data from</param>
    /// <param name="mergeData">true to merge this data, false to clear this store first</param>
    /// <returns>True if any data was loaded</returns>
    public bool LoadData(ModuleDataStore inputStore, bool mergeData)
    {
      return base.LoadData(inputStore, mergeData);
    }

    /// <summary>
    /// Retrieves the <see cref="ModuleRecordInfo"/> for this store
    /// </summary>
    /// <param name="defaultType">The default record type to retrieve</param>
    /// <param name="adapters">The iuxml adapters used to load the records</param>
    /// <returns></returns>
    public override ModuleRecordInfo GetModuleRecordInfo(RecordTypes defaultType, IReadOnlyDictionary<Guid, IBaseIuxmlAdapter> adapters)
    {
      // Header values are read before the records, because the record info copies its module id,
      // type and version from the header.
      GetHeaderFile(defaultType, out UdcStoreHeader header, out _);
      // The return value is discarded; the call only runs for whatever effect it has inside the
      // catalog.
      ObjectCatalog.Default.GetModuleData(header.ModuleId);
      var record = GetAllModuleDataRecords(defaultType, adapters);
      // These header values overwrite whatever GetAllModuleDataRecords left on the record.
      record.ModuleId = header.ModuleId;
      record.RecordType = header.RecordType;
      record.Version = header.Version;

      return record;
    }
  }
}

namespace LORLEVEX.Model.Core.Iuxml
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using LORLEVEX.Utilities;

  /// <summary>
  /// Object representation of a collection of module data
  /// </summary>
  /// <seealso cref="BaseDataSetStore" />
  public class ModuleStore : BaseDataSetStore
  {
    /// <summary>
    /// Constructor used by derived classes
    /// </summary>
    /// <param name="package">The package with the module data</param>
    internal ModuleStore(PackageManager2 package)
      : base(package)
    {
    }

    /// <summary>
    /// Writes the header file with the given information
    /// </summary>
    /// <param name="id">The module id to write</param>
    /// <param name="recordType">The type of record being saved</param>
    /// <param name="pathToModule">The full path string, of form LogicalName@ParentNodeName@ParentParentNodeName</param>
    /// <param name="fileName">The file name of the file</param>
    internal void SetHeaderFileLive(ModuleId id, RecordTypes recordType, string pathToModule, string fileName)
    {
      var core = new UdcHeaderStoreModuleCore(){ FileName = fileName, ModulePath = pathToModule};
      // The header always carries RecordTypes.AllConfig, while the caller's recordType is passed
      // separately to SetHeaderFile.
      SetHeaderFile(UdcStoreHeader.LoadAsHeader(typeof(Module), Module.ModuleVersion, id, RecordTypes.AllConfig), recordType, core);
    }

    /// <summary>
    /// Writes a module header whose file name is derived from the module id and whose header record
    /// type is always Database.
    /// </summary>
    internal void SetHeaderFileDB(ModuleId id, RecordTypes recordType, string pathToModule)
    {
      // The second argument of DatabaseName is true here, while LoadLiveData in NodeStore passes
      // false for live module file names.
      var core = new UdcHeaderStoreModuleCore() {
        FileName = DatabasesV2.DatabaseName(id.AllIdParts, true),
        ModulePath = pathToModule
      };
      SetHeaderFile(UdcStoreHeader.LoadAsHeader(typeof(Module), Module.ModuleVersion, id, RecordTypes.Database), recordType, core);
    }

    /// <summary>
    /// Loads the header file for this set of module data
    /// </summary>
    /// <param name="defaultType">The default record type to load from the file</param>
    /// <param name="header">The <see cref="UdcStoreHeader"/> from the file</param>
    /// <param name="core">The information about the element in the core file</param>
    public void GetHeaderFile(RecordTypes defaultType, out UdcStoreHeader header, out UdcHeaderStoreModuleCore core)
    {
      core = new UdcHeaderStoreModuleCore();
      TryLoadXmlFileInfo(GetHeaderPartName(), defaultType, null, out header, core, out _);
    }

    /// <summary>
    /// Loads the given input data store into this one, merging data if appropriate. If called with mergeData == false then replaces itself
    /// </summary>
    /// <param name="inputStore">The store to load the data from</param>
    /// <param name="mergeData">true to merge this data, false to clear this store first</param>
    /// <returns>True if any data was loaded</returns>
    public bool LoadData(ModuleStore inputStore, bool mergeData)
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
      var record = new ModuleRecordInfo();
      GetModuleRecordInfo(record, defaultType, adapters);
      return record;
    }

    /// <summary>
    /// Retrieves the <see cref="ModuleRecordInfo"/> for this store
    /// </summary>
    /// <param name="toPopulate">The record info to populate with data</param>
    /// <param name="defaultType">The default record type to retrieve</param>
    /// <param name="adapters">The iuxml adapters used to load the records</param>
    public void GetModuleRecordInfo(ModuleRecordInfo toPopulate, RecordTypes defaultType, IReadOnlyDictionary<Guid, IBaseIuxmlAdapter> adapters)
    {
      // The core supplies the node path, which ModuleDataStore does not record.
      GetHeaderFile(defaultType, out UdcStoreHeader header, out UdcHeaderStoreModuleCore core);
      ObjectCatalog.Default.GetModuleData(header.ModuleId);
      // The records are added into the caller's object, so a node's shared NodeRecords collection
      // can be filled in place.
      GetAllModuleDataRecords(toPopulate, defaultType, adapters);
      toPopulate.ModuleId = header.ModuleId;
      toPopulate.NodePath = core.ModulePath;
      toPopulate.RecordType = header.RecordType;
      toPopulate.Version = header.Version;
    }

    /// <summary>
    /// Sets the live module record info
    /// </summary>
    /// <param name="moduleDataSet">The module data collection, used to get information about the module data records</param>
    /// <param name="moduleId">The module Id being saved</param>
    /// <param name="defaultType">The default record type to set</param>
    /// <param name="record">The record info to save</param>
    /// <param name="fileName">The file to save the module data to</param>
    /// <param name="adapters">The iuxml adapters to save the data with</param>
    public void SetModuleRecordInfo(IModuleDataCollection moduleDataSet, ModuleId moduleId, RecordTypes defaultType, ModuleRecordInfo record, string fileName, IReadOnlyDictionary<Guid, IBaseIuxmlAdapter> adapters)
    {
      var header = UdcStoreHeader.LoadAsHeader(typeof(Module), Module.ModuleVersion, moduleId, defaultType);
      var core = new UdcHeaderStoreModuleCore() {
        FileName = fileName,
        ModulePath = record.NodePath
      };

      // The header is written before the module data parts; parts for records at Math2.Version0 or
      // without an adapter are not written.
      SetHeaderFile(header, defaultType, core);
      SetAllModuleRecordInfo(moduleDataSet, moduleId, defaultType, record, adapters);
    }
  }
}

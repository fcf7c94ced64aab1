namespace LORLEVEX.Model.Core.Iuxml
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.IO;
  using LORLEVEX.Utilities;
  using LORLEVEX.Utilities.Message;

  /// <summary>
  /// An object representation of a Node stored in a Package
  /// </summary>
  public class NodeStore : UdcStore
  {
    /// <summary>
    /// The <see href="DirectoryInfo.Name"/> of the directory containing module configuration
    /// </summary>
    private const string s_ModuleConfigDir = "ModuleConfig";

    /// <summary>
    /// The <see href="DirectoryInfo.Name"/> of the directory containing module instance data
    /// </summary>
    private const string s_ModuleInstanceDir = "Module_";

    /// <summary>
    /// The base name of the file containing information about the records of the node
    /// </summary>
    private const string s_NodeRecords = "NodeRecords.iucx";

    /// <summary>
    /// Constructor used by NodeStoreFactory
    /// </summary>
    internal NodeStore(PackageManager2 package)
      : base(package)
    {
    }

    /// <summary>
    /// Writes the header file and live data to this package
    /// </summary>
    /// <param name="node">The node to write the header file for</param>
    /// <param name="nodeAdapter">The iuxml adapter to save the node-specific data</param>
    /// <param name="nodeRecord">The record info for the node</param>
    /// <param name="fileName">The file name to save the module data to</param>
    internal void SetHeaderFile(INode node, INodeIuxmlAdapter nodeAdapter, NodeRecordInfo nodeRecord, string fileName)
    {
      // File name is checked up front, because the core Save throws later with a less specific
      // error if it is empty.
      Guard.ArgumentNotNull(fileName, nameof(fileName));

      var header = UdcStoreHeader.LoadAsHeader(node, RecordTypes.None);
      var core = new UdcHeaderStoreNodeCore {
        ApplicationName = nodeRecord.ApplicationName,
        ConnectionInfo = nodeRecord.LastConnection,
        CustomXmlTag = nodeRecord.CustomXmlTag,
        FileName = fileName
      };

      SetHeaderFile(header, RecordTypes.None, core, nodeAdapter, nodeRecord);
    }

    /// <summary>
    /// Reads the header file data and returns the record info, does not read header node data
    /// </summary>
    /// <returns>the record info the loaded node</returns>
    /// <param name="header">The <see cref="UdcStoreHeader"/> from the file</param>
    /// <param name="core">The information about the element in the core file</param>
    public void GetHeaderFile(out UdcStoreHeader header, out UdcHeaderStoreNodeCore core)
    {
      core = new UdcHeaderStoreNodeCore();
      TryLoadXmlFileInfo(GetHeaderPartName(), RecordTypes.None, null, out header, core, out _);
    }

    /// <summary>
    /// Reads the header file data and returns the record info
    /// </summary>
    /// <param name="dataAdapter">The adapter used to load the node data</param>
    /// <param name="header">The <see cref="UdcStoreHeader"/> from the file</param>
    /// <param name="core">The information about the element in the core file</param>
    /// <returns>the record info the loaded node</returns>
    public NodeRecordInfo GetHeaderFile(IBaseIuxmlAdapter dataAdapter, out UdcStoreHeader header, out UdcHeaderStoreNodeCore core)
    {
      core = new UdcHeaderStoreNodeCore();
      // The header is always read with RecordTypes.ConfigNvsData, and the record data is expected
      // to be a NodeRecordInfo; any other type makes the cast throw.
      TryLoadXmlFileInfo(GetHeaderPartName(), RecordTypes.ConfigNvsData, dataAdapter, out header, core, out RecordInfo neutralInfo);
      var nodeRecordInfo = (NodeRecordInfo)neutralInfo;
      nodeRecordInfo.ApplicationName = core.ApplicationName;
      nodeRecordInfo.LastConnection = core.ConnectionInfo;
      nodeRecordInfo.CustomXmlTag = core.CustomXmlTag;

      // Load the records
      using (Stream nodeRecordStream = Package.TryReadPart($"/{s_NodeRecords}")) {
        // A package without a NodeRecords part still returns the node info, with NodeRecords left
        // as created by the adapter.
        if (nodeRecordStream.IsNotNull()) {
          var adapters = IuxmlAdapters.IucxModuleDataLiveAdapters.AsReadOnly();
          // The NodeRecords part is itself a nested package and is opened as a separate
          // ModuleStore.
          var store = new ModuleStore(PackageManager2.GetPackageForReading(nodeRecordStream));
          store.GetModuleRecordInfo(nodeRecordInfo.NodeRecords, RecordTypes.ConfigNvsData, adapters);
        }
      }

      return nodeRecordInfo;
    }

    /// <summary>
    /// Writes the node uxml and live data to this package
    /// </summary>
    /// <param name="node">The <see cref="INode"/> to write</param>
    /// <param name="fileName">The file to write the node data to</param>
    public void SetData(INode node, string fileName)
    {
      // The indexer throws if no node adapter is registered for the node's data guid.
      var nodeAdapter = IuxmlAdapters.IuuxNodeAdapters[node.DataGuid];
      var nodeInfo = nodeAdapter.GetData(node, RecordTypes.AllConfig, GetLiveDataOptions.None);

      // The header is written first, then the node records, then the databases, and the module
      // parts last.
      SetHeaderFile(node, nodeAdapter, nodeInfo, fileName);
      // Save for the node
      LoadLiveRecordInfo(node.Data, node.PrimaryModule.ModuleId, nodeInfo.NodeRecords, s_NodeRecords, $"/{s_NodeRecords}");

      // Database parts are added for every module listed in the node info.
      DatabasesV2.UpdatePackageWithAllDb(this, nodeInfo.Modules.Select(i => i.ModuleId).ToList());

      // Modules
      LoadLiveData(node, nodeInfo);
    }

    /// <summary>
    /// Loads the module records info the given node record object
    /// </summary>
    /// <param name="nodeInfo">The node record info to populate with module info</param>
    public void PopulateModules(NodeRecordInfo nodeInfo)
    {
      // Module directories are named Module_ followed by a hex index, for example Module_A for
      // index 10.
      var adapters = IuxmlAdapters.IucxModuleDataLiveAdapters.AsReadOnly();
      // load the module config
      var moduleDirs = Package.GetDirInDirectory($"/{s_ModuleConfigDir}").ToList();
      foreach (var innerDir in moduleDirs) {
        // Directories that don't match the prefix are ignored, as are names whose suffix does not
        // parse as hex.
        if (innerDir.StartsWith(s_ModuleInstanceDir, StringComparison.OrdinalIgnoreCase)) {
          if (!Math2.TryParseHex(innerDir.Substring(s_ModuleInstanceDir.Length), out int id)) {
            continue;
          }

          // Module directories are numbered consecutively from zero, so an index can't exceed the directory count
          if (id < 0 || id >= moduleDirs.Count) {
            continue;
          }

          // Ensure that there are enought empty entries in the module list beyond the end of the one we are loading
          while (nodeInfo.Modules.Count <= id) {
            nodeInfo.Modules.Add(null);
          }

          // load a single module
          foreach (var partName in Package.GetFilesInDirectory($"/{s_ModuleConfigDir}/{innerDir}")) {
            using (Stream partStream = Package.TryReadPart($"/{s_ModuleConfigDir}/{innerDir}/{partName}")) {
              if (partStream.IsNull()) {
                continue;
              }

              var store = new ModuleStore(PackageManager2.GetPackageForReading(partStream));
              var info = store.GetModuleRecordInfo(RecordTypes.ConfigNvsData, adapters);
              nodeInfo.Modules[id] = info;
            }
          }
        }
      }
    }

    /// <summary>
    /// Loads the live data records from the node into the current package
    /// </summary>
    /// <param name="node">The node to read from</param>
    /// <param name="nodeInfo">The node info to read from</param>
    private void LoadLiveData(INode node, NodeRecordInfo nodeInfo)
    {
      int index = 0;
      foreach (var item in nodeInfo.Modules) {
        // The file name comes from the module id, with the same .iucx extension as the NodeRecords
        // part.
        string fileName = DatabasesV2.DatabaseName(item.ModuleId.AllIdParts, false) + ".iucx";
        // need to reconstruct the package name here instead of using the data guid as a model may have/get 2 modules with the same data guid and then you can't tell the difference between them in live mode as well
        string packagePath = $"/ModuleConfig/Module_{Math2.ToHexString(index)}/{fileName}";

        // A module that cannot be found is skipped without advancing the index, so directory
        // numbers stay consecutive with no gaps.
        if (!node.TryGetModule(item.NodePath, out var module)) {
          Logger.Instance.Warn("Trying to save module that doesn't exist: " + item.NodePath);
          continue;
        }

        LoadLiveRecordInfo(module.Data, module.ModuleId, item, fileName, packagePath);
        index++;
      }
    }

    /// <summary>
    /// Loads the record info for a module into this store
    /// </summary>
    /// <param name="dataSet">A collection of module data records associated with the module the record info represents</param>
    /// <param name="moduleId">The module Id that owns the records</param>
    /// <param name="item">The record info to load</param>
    /// <param name="fileName">The file to save the live data to</param>
    /// <param name="packagePath">The package path to save the stream to</param>
    private void LoadLiveRecordInfo(IModuleDataCollection dataSet, ModuleId moduleId, ModuleRecordInfo item, string fileName, string packagePath)
    {
      // Each module is built in its own in-memory package, saved to a stream and embedded as one
      // compressed part of this package.
      var store = new ModuleStore(PackageManager2.CreateUnsharedPackage());
      var adapters = IuxmlAdapters.IucxModuleDataLiveAdapters.AsReadOnly();
      store.SetModuleRecordInfo(dataSet, moduleId, RecordTypes.AllConfig, item, fileName, adapters);
      using (var stream = new ChunkedMemoryStream()) {
        store.Save(stream);
        // The stream is rewound because Save leaves it at the end, and the write reads it from the
        // current position.
        stream.Position = 0;
        Package.WritePreCompressedStream(packagePath, stream);
      }
    }
  }
}

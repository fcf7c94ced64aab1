using System;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
  /// <summary>
  /// <see cref="IInitializeModuleData"/> class updates a ModuleDatas database format.
  /// <para>
  /// Implementation of this is unique to UDC, because the Platform should know nothing
  /// about database structure.
  /// </para>
  /// </summary>
  public class UpgradeDatabaseStep : IInitializeModuleData
  {
    #region Instance Property

    private static readonly UpgradeDatabaseStep s_Instance = new UpgradeDatabaseStep();

    /// <summary>Gets the global instance of the UpgradeDatabaseStep.</summary>
    /// <value>An instance of <see cref="UpgradeDatabaseStep"/>.</value>
    public static UpgradeDatabaseStep Instance
    {
      [DebuggerStepThrough]
      get { return s_Instance; }
    }
    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the UpgradeDatabaseStep class.
    /// </summary>
    private UpgradeDatabaseStep()
    {
    }

    #endregion // Construction

    #region IInitializeModuleData members

    /// <summary>
    /// Method used to estimate the load ratio for initing a ModuleData.
    /// </summary>
    /// <param name="moduleData">The modulData to be initialized.</param>
    /// <param name="initToken">The initToken that will be given to the init method, for reuse of computation.</param>
    /// <returns>An integer that indicates the intensity of the initialization.</returns>
    public uint? GetInitRatio(IModuleData moduleData, out Object initToken)
    {
      // A null return from any check means this data has no upgrade to run.
      if (moduleData.Owner.IsNull())
      {
        initToken = null;
        return null;
      }
      DataToConnectionId dataToConnection = new DataToConnectionId(moduleData.DataGuid, moduleData.Connection.PrimaryConnectionType);
      IConnectionDefinitionAdapter adapter;
      // The adapter is selected by both the data guid and the primary connection type, so the same
      // data can be upgraded differently over different connections.
      Adapters.DefinitionConnectionAdapters.TryGetValue(dataToConnection, out adapter);
      if (adapter.IsNull())
      {
        initToken = null;
        return null;
      }
      IModule module = moduleData.Owner as IModule;
      if (module.IsNull())
      {
        initToken = null;
        return null;
      }
      RecordInfo data;
      module.InitDbManager.TryGetModuleData(moduleData, out data);
      if (data.IsNull())
      {
        // Data with no stored record is upgraded starting from the adapter's empty record.
        data = adapter.CreateEmptyData();
      }
      var ratio = adapter.GetLoadRatio(moduleData, data);
      if (!ratio.HasValue)
      {
        // The data can't be upgraded
        initToken = null;
        return null;
      }
      // The adapter and the record are handed to Initialize through the token so the lookup and
      // the read are not repeated.
      initToken = new Tuple<IConnectionDefinitionAdapter, RecordInfo>(adapter, data);
      return ratio.Value;
    }

    /// <summary>
    /// Method used to initialize a ModuleData.
    /// </summary>
    /// <param name="moduleData">The <see cref="ModuleData"/> to be initialized.</param>
    /// <param name="token">Used for task cancellation, progress reporting, and responses.</param>
    /// <param name="initToken">A token made available by GetInitRatio.</param>
    public void Initialize(IModuleData moduleData, TaskToken token, Object initToken)
    {
      // This cast assumes initToken came from this class's GetInitRatio; a null or other token
      // fails here.
      var token2 = (Tuple<IConnectionDefinitionAdapter, RecordInfo>)initToken;
      // The upgrade works on an unfrozen copy, so the record held in the cache is not changed in
      // place.
      RecordInfo data = (RecordInfo)token2.Item2.CloneUnfrozen();
      Boolean dirty;
      // Upgrade the data using the tool
      token2.Item1.UpgradeDefinitionData(token, moduleData, data,
      moduleData.Connection, out dirty);

      IModule module = moduleData.Owner as IModule;
      // Without an IModule owner the upgraded data is discarded.
      if (module.IsNull())
        return;
      // If dirty, save the definition record to the module db
      if (dirty)
        module.InitDbManager.SetData(moduleData, data);
    }

    #endregion // IInitializeModuleData members
  }
}

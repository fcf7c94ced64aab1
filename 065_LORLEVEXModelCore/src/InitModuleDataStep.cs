using System;
using System.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.Core
{
  /// <summary>
  /// <see cref="IInitializeModuleData"/> class causes the implementing object to initialize itself.
  /// </summary>
  public class InitModuleDataStep : IInitializeModuleData
  {
    #region Instance Property

    private static readonly InitModuleDataStep s_Instance = new InitModuleDataStep();

    /// <summary>Gets the global instance of the initModuleDataStep.</summary>
    /// <value>An instance of <see cref="InitModuleDataStep"/>.</value>
    public static InitModuleDataStep Instance
    {
      [DebuggerStepThrough]
      get { return s_Instance; }
    }
    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the InitModuleDataStep class.
    /// </summary>
    private InitModuleDataStep()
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
      // No computation is shared with Initialize, so the token is always null.
      initToken = null;
      return 0;
    }

    /// <summary>
    /// Method used to initialize a ModuleData.
    /// </summary>
    /// <param name="moduleData">The <see cref="ModuleData"/> to be initialized.</param>
    /// <param name="token">Used for task cancellation, progress reporting, and responses.</param>
    /// <param name="initToken">A token made available by GetInitRatio.</param>
    public void Initialize(IModuleData moduleData, TaskToken token, Object initToken)
    {
      // The cast throws for any IModuleData that is not a ModuleData, so only ModuleData instances
      // may be passed.
      ModuleData moduleDataBase = (ModuleData)moduleData;
      IModule module = moduleData.Owner as IModule;
      // Data whose owner is not an IModule skips loading from the store and is initialized with
      // whatever it already holds.
      if (module.IsNotNull())
      {
        RecordInfo record;
        if (module.InitDbManager.TryGetModuleData(moduleDataBase, out record))
        {
          IDefinitionIuxmlAdapter adapter;
          // A record is applied only when both the stored record and a definition adapter for the
          // DataGuid exist; otherwise the data keeps its current state.
          if (IuxmlAdapters.IudxModuleDataDefinitionAdapters.TryGetValue(moduleDataBase.DataGuid, out adapter))
            adapter.SetData(record, moduleDataBase);
        }
      }
      // Initialize must run after SetData so it works on the loaded record.
      Version initVersion = moduleDataBase.Initialize(token);
      // Something that reports initVersion as larger than the DbObjectVersion is a bug
      initVersion = Math2.Min(initVersion, moduleDataBase.ObjectVersion);
      moduleDataBase.InitInfo.InitResult = new InitResult(initVersion);
    }
    #endregion // IInitializeModuleData members
  }
}

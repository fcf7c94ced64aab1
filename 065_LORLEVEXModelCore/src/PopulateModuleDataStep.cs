using System.Diagnostics;
using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
  /// <summary>
  /// <see cref="IInitializeModule"/> class loads all ModuleDatas from the database.
  /// <para>
  /// Implementation of this is unique to UDC, because the Platform should know nothing
  /// about database structure.
  /// </para>
  /// </summary>
  public class PopulateModuleDataStep : IInitializeModule
  {
    #region Instance Properties

    private static readonly PopulateModuleDataStep s_Instance = new PopulateModuleDataStep();

    /// <summary>Gets the global instance of the PopulateModuleDataStep.</summary>
    /// <value>An instance of <see cref="PopulateModuleDataStep"/>.</value>
    public static PopulateModuleDataStep Instance
    {
      [DebuggerStepThrough]
      get { return s_Instance; }
    }
    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the PopulateModuleDataStep class.
    /// </summary>
    private PopulateModuleDataStep()
    {
    }

    #endregion // Construction

    #region IInitializeModule members

    /// <summary>
    /// Method used to initialize a module
    /// </summary>
    /// <param name="module">The module to be initialized.</param>
    /// <param name="token">Used for task cancellation, progress reporting, and responses.</param>
    public void Initialize(IModule module, TaskToken token)
    {
      // The catalog is asked for every ModuleData registered under this module's id.
      Response<System.Collections.Generic.HashSet<ModuleData>> retVal = ObjectCatalog.Default.GetModuleData(module.ModuleId);
      if (retVal.Result.IsSuccess() == false)
      {
        // Causes and solutions are attached before ThrowIfEnding so the failure result carries
        // them to the caller.
        retVal.Result.Causes.Add(Resources.InitModule_Cause1);
        retVal.Result.Solutions.Add(Resources.InitModule_Solution1);
        retVal.Result.Solutions.Add(Resources.InitModule_Solution2);
        // If the token does not end the task here, the code goes on to AddRange with the data from
        // the failed response.
        token.ThrowIfEnding(retVal.Result);
      }

      ((ModuleDataCollection)module.Data).AddRange(retVal.Data);
    }

    #endregion // IInitializeModule members
  }
}

using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
  /// <summary>
  /// <see cref="IInitializeModule"/> class causes the database to be saved if
  /// it was upgraded during initialization.
  /// </summary>
  public class SaveModuleDBIfUpgradedStep : IInitializeModule
  {
    #region Instance Property

    private static readonly SaveModuleDBIfUpgradedStep s_Instance = new SaveModuleDBIfUpgradedStep();

    /// <summary>Gets the global instance of the SaveModuleDBIfUpgradedStep.</summary>
    /// <value>An instance of <see cref="SaveModuleDBIfUpgradedStep"/>.</value>
    public static SaveModuleDBIfUpgradedStep Instance
    {
      [DebuggerStepThrough]
      get { return s_Instance; }
    }
    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the SaveModuleDBIfUpgradedStep class.
    /// </summary>
    private SaveModuleDBIfUpgradedStep()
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
      // Save writes only when the store reports DataNeedsSaved, so this step has no effect unless
      // an earlier step changed data.
      module.InitDbManager.Save();
    }

    #endregion // IInitializeModule members
  }
}

/*
 * Runs a full build. It finds build and post-build tasks through MEF and adds every error from the
 * build tasks' lists to the IDE error task service. It then reads the error and warning counts
 * back from the error list window. Post-build tasks run only when that error count is zero, and
 * afterwards a summary is written to the build output pane, with an extra failure block for a
 * download build that has errors. The counts and ConfigurationName are kept in fields between
 * BuildAll's steps, so the output methods depend on DoBuildAll having run first in the same call.
 */
namespace SELDALOR.BuildTask {
  using System;
  using System.ComponentModel.Composition;
  using System.ComponentModel.Composition.Hosting;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Reflection;
  using System.Text;
  using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
  using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
  using SELDALOR.Micro800.Globalization;

  public class CCWBuildManager : IDisposable {
    /// <summary>
    /// Both counts are set in DoBuildAll from ErrorListWindowUtility after errors are added, not
    /// counted from the collected list. IsBuildSuccessful reads only ErrorNumber, so warnings never
    /// block post-build tasks.
    /// </summary>
    private int ErrorNumber;
    private int WarningNumber;
    /// <summary>
    /// Created in LoadBuildTasks and kept so that Dispose can release the container and its
    /// composed parts.
    /// </summary>
    private CompositionContainer container;

    /// <summary>
    /// Filled by ComposeParts in the constructor; stays null if composition throws, which BuildAll
    /// treats as a failed build.
    /// </summary>
    [ImportMany(typeof(ICCWBuildTask))]
    private IEnumerable<ICCWBuildTask> buildTasks;

    /// <summary>
    /// Also left null when composition fails, but BuildAll returns before reaching the post-build
    /// step in that case.
    /// </summary>
    [ImportMany(typeof(ICCWPostBuildTask))]
    private IEnumerable<ICCWPostBuildTask> postBuildTasks;

    private static SELDALOR.Logger.CCWLogger logger;

    /// <summary>
    /// Set from documentName in BuildAll and inserted into every output-pane message.
    /// </summary>
    private string ConfigurationName = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static SELDALOR.Logger.CCWLogger Logger {
      get {
        if(logger == null) {
          logger = SELDALOR.Logger.CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }
        return logger;
      }
    }

    /// <summary>
    /// Composition happens at construction. A CompositionException does not escape; it only leaves
    /// the imports unset.
    /// </summary>
    public CCWBuildManager() {
      this.LoadBuildTasks();
    }

    /// <summary>
    /// Returns false without writing any output when the build tasks could not be composed. Post-build tasks
    /// run before the summary is written, so their changes happen only after a clean build.
    /// </summary>
    public bool BuildAll(Object parent, string documentName, IErrorTaskService errorTaskService, bool isDownloadProcess)
    {
      if (this.buildTasks == null)
      {
        return false;
      }
      this.ConfigurationName = documentName;
      DoBuildAll(documentName, errorTaskService);
      if (IsBuildSuccessful)
      {
        DoPostBuildTasks();
      }
      OnBuildFinished(isDownloadProcess);
      return this.IsBuildSuccessful;
    }

    public bool IsBuildSuccessful {
      get {
        return this.ErrorNumber == 0;
      }
    }

    private void DoBuildAll(string documentName, IErrorTaskService errorTaskService) {
      List<Micro800BuildError> totalList = new List<Micro800BuildError>();

      // Tasks run in the order the import enumerates them, and this code sets no order of its own.
      // A null list, as DataProtectionBuildTask returns when it does not apply, is skipped.
      foreach(ICCWBuildTask task in this.buildTasks) {
        List<Micro800BuildError> list = task.Execute();
        if(list != null)
          totalList.AddRange(list);
      }
      // Errors are reported only after every task has run, and each one is stamped with the
      // document name by OnBuildError.
      foreach (Micro800BuildError error in totalList)
      {
        OnBuildError(errorTaskService, documentName, error);
      }
      this.ErrorNumber = ErrorListWindowUtility.GetBuildErrorNumber();
      this.WarningNumber = ErrorListWindowUtility.GetBuildWarningNumber();

      /* If the build is succeeded, we'll bring the Output window up ahead of others, in order to received the succeeded log.
       * If the errors/warnings are not viewed at this time, we let the Error List window be the foremost.
       */
      if (this.ErrorNumber == 0 && this.WarningNumber == 0)
      {
        OutputWindowUtility.BringUpOutputWindow();
      }
    }

    /// <summary>
    /// Return values are not collected. Each task changes state directly, as
    /// ControllerConfigCrcPostBuildTask does when it writes the device info.
    /// </summary>
    private void DoPostBuildTasks() {
      foreach(ICCWPostBuildTask task in this.postBuildTasks) {
        task.Execute();
      }
    }

    /// <summary>
    /// Builds one catalog from this assembly plus an optional BuildTasks folder that sits beside
    /// the assembly's folder. For an assembly in A\bin, tasks in A\BuildTasks are also loaded.
    /// </summary>
    private void LoadBuildTasks() {
      AggregateCatalog catalog = new AggregateCatalog();

      // Adds all the parts found in the executing assembly.
      Assembly builtAssembly = Assembly.GetExecutingAssembly();

      catalog.Catalogs.Add(new AssemblyCatalog(builtAssembly));
      string dir = Path.GetDirectoryName(builtAssembly.Location);
      // The backslash separator and the ".." step are resolved by the file system. If the folder
      // is absent, only this assembly's exports are used.
      string buildTaskDir = dir + @"\..\BuildTasks";
      if(Directory.Exists(buildTaskDir)) {
        catalog.Catalogs.Add(new DirectoryCatalog(buildTaskDir));
      }
     
      this.container = new CompositionContainer(catalog);
      
      try {
        this.container.ComposeParts(this);
      } catch(CompositionException compositionException) {
        // A composition failure is logged and swallowed, leaving the imports null so BuildAll
        // reports the build as failed.
        Logger.Error(compositionException.ToString());
      }
    }

    /// <summary>
    /// Sets Document on the error object itself before adding it, so each error in the list points
    /// at the built document.
    /// </summary>
    private void OnBuildError(IErrorTaskService errorTaskService, string documentName, Micro800BuildError error)
    {
      error.Document = documentName;
      errorTaskService.AddErrorTask(error);
    }

    /// <summary>
    /// The summary is always written. The separate failure block appears only for a download build
    /// with errors.
    /// </summary>
    private void OnBuildFinished(bool isDownloadProcess)
    {
      OutputBuildResultInfo(isDownloadProcess);

      if (isDownloadProcess && ErrorNumber > 0)
      {
        OutputDownloadFailInfo();
      }
    }

    /// <summary>
    /// A download build writes the download header, the up-to-date message and a footer whose
    /// second value is 1 if there are errors. A plain build writes the summary with the error and
    /// warning counts.
    /// </summary>
    private void OutputBuildResultInfo(bool isDownloadProcess)
    {
      StringBuilder sbInfo = new StringBuilder();
      if (isDownloadProcess)
      {
        OutputWindowUtility.WriteToBuildOutputPane(PresentationAndUIRes.Build_Message_Header1 + "\n", true, false);
        sbInfo.AppendFormat(PresentationAndUIRes.Build_Message_Header2, ConfigurationName, ConfigurationName);
        OutputWindowUtility.WriteToBuildOutputPane(sbInfo.ToString() + "\n", false, false);
        OutputWindowUtility.WriteToBuildOutputPane(PresentationAndUIRes.PreDownload_Message_ProjectUpToDate + "\n", false, false);
        sbInfo = new StringBuilder();
        sbInfo.AppendFormat(PresentationAndUIRes.Build_Message_Footer, 0, ErrorNumber > 0 ? 1 : 0, 1, 0);//upload status always be 1 at this time.
        OutputWindowUtility.WriteToBuildOutputPane(sbInfo.ToString() + "\n", false, false);
      }
      else
      {
        OutputWindowUtility.WriteToBuildOutputPane(PresentationAndUIRes.PostBuild_Message_Header1 + "\n", false, false);
        sbInfo.AppendFormat(PresentationAndUIRes.PostBuild_Message_Header2, ConfigurationName, ConfigurationName);
        OutputWindowUtility.WriteToBuildOutputPane(sbInfo.ToString() + "\n", false, false);
        sbInfo = new StringBuilder();
        sbInfo.AppendFormat(PresentationAndUIRes.ProjectPostBuild_Message_Summary, ConfigurationName, ErrorNumber, WarningNumber);
        OutputWindowUtility.WriteToBuildOutputPane(sbInfo.ToString() + "\n", false, false);
        OutputWindowUtility.WriteToBuildOutputPane(PresentationAndUIRes.PostBuild_Message_Footer + "\n", false, false);
      }
    }

    private void OutputDownloadFailInfo()
    {
      StringBuilder sbInfo = new StringBuilder();
      // Opens the block with the pre-download header, passing true where the other messages pass
      // false, as the first summary line also does.
      OutputWindowUtility.WriteToBuildOutputPane(PresentationAndUIRes.PreDownload_Message_Header1 + "\n", true, false);
      sbInfo.AppendFormat(PresentationAndUIRes.PreBuild_Message_Header2, ConfigurationName, ConfigurationName);
      OutputWindowUtility.WriteToBuildOutputPane(sbInfo.ToString() + "\n", false, false);
      StringBuilder sbMessage = new StringBuilder();
      sbMessage.AppendFormat(PresentationAndUIRes.ProjectPostBuild_Message_Summary, ConfigurationName, ErrorNumber, WarningNumber);
      OutputWindowUtility.WriteToBuildOutputPane(sbMessage.ToString() + "\n", false, false);
      OutputWindowUtility.WriteToBuildOutputPane(PresentationAndUIRes.PostBuild_Message_Footer + "\n", false, false);
    }

    #region IDisposable Members

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The container is always created in the constructor, so it is non-null here. Disposing it
    /// releases the composed task instances.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.container.Dispose();
        }
    }

    #endregion
  }
}

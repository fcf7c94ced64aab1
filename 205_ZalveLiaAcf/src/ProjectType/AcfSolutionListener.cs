/*
 * Keeps the open solution and its projects limited to the Online configuration, plus Simulation
 * when the simulation feature permission allows it. Before a solution opens, it rewrites the
 * solution file header to format version 11.00 when the first two non-blank lines show another
 * version, and it can convert the file to Unicode. After the solution opens, it adds any missing
 * solution configurations and, for existing solutions, trims every project's configuration rows.
 * Each of these changes sets _saveNeeded, and the next project-open event saves the project. A
 * permission change during debugging waits until the debugger is back in design mode before
 * configurations are adjusted.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.ProjectType.Concrete;
using ZalveLia.Acf.ProjectType.TreeNodes;
using ZalveLia.Acf.VsxBase.Project;
using Debugger = ZalveLia.Acf.Globalization.Debugger;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VSHelp;

using EnvDTE;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Setup;

namespace ZalveLia.Acf.ProjectType
{
  [ComVisible(true)]
  internal class AcfSolutionListener : SolutionListener
  {
    /// <summary>
    /// Set by any step that changes configurations or the solution file. It is cleared at the start
    /// of OnBeforeOpenSolution and after a successful save in OnAfterOpenProjectCore.
    /// </summary>
    private bool _saveNeeded;
    private IAcfDebuggerListener _debuggerListener;
    private IAcfGlobalFeatureMatrix _globalFeatureMatrix;
    /// <summary>
    /// Acts as the marker for the one-time debugger subscription: it is non-null only after
    /// OnAfterOpenSolutionCore has run, and Dispose checks it before unsubscribing.
    /// </summary>
    private DebuggerEvents _debuggerEvents;
    private bool _disposed;

    #region ctor

    public AcfSolutionListener(IServiceProvider serviceProvider)
      : base(serviceProvider)
    {
      TreeSingleton.Instance.Solution = new AcfSolution(ServiceProvider, Solution);
    }

    #endregion

    #region private
    
    /// <summary>
    /// Gives the project Online and, if allowed, Simulation rows, and deletes every other project
    /// row. It then deletes every solution configuration except those two names.
    /// </summary>
    private void AddProjectConfiguration(Project project)
    {
      DTE dte = TreeSingleton.Instance.Dte;

      //remove all solution configurations that are not valid
      if (project.ConfigurationManager == null)
        return;
      // Copies the row names before any rows are added or deleted, so the deletion loop below
      // works on this copy and not on the live collection.
      var projectConfigurations = new ArrayList((Array)project.ConfigurationManager.ConfigurationRowNames);

      if (IsSimulationAllowed && !projectConfigurations.Contains(Debugger.Simulation))
      {
        // Force configuration addition for database project ...
        project.ConfigurationManager.AddConfigurationRow(Debugger.Simulation, "", true);
        _saveNeeded = true;
      }

      if (!projectConfigurations.Contains(Debugger.Online))
      {
        // Force configuration addition for database project ...
        project.ConfigurationManager.AddConfigurationRow(Debugger.Online, "", true);
        _saveNeeded = true;
      }

      // Both names are excluded here, so an existing Simulation row is kept even when simulation
      // is not allowed.
      foreach (string configurationRowName in projectConfigurations.Cast<string>()
        .Where(configurationRowName => configurationRowName != Debugger.Online && configurationRowName != Debugger.Simulation))
      {
        // Force configuration deletion for database project ...
        project.ConfigurationManager.DeleteConfigurationRow(configurationRowName);
        _saveNeeded = true;
      }

      // ToList takes the matching configurations before any Delete call, so deleting does not
      // change the collection while it is being enumerated.
      foreach (SolutionConfiguration config in dte.Solution.SolutionBuild.SolutionConfigurations.Cast<SolutionConfiguration>()
        .Where(config => config.Name != Debugger.Online && config.Name != Debugger.Simulation).ToList())
      {
        config.Delete();
        _saveNeeded = true;
      }
    }

    protected override int OnAfterOpenSolutionCore(object reserved, int isNewSolution)
    {
      DTE dte = TreeSingleton.Instance.Dte;

      // Subscribes only on the first solution open; later opens reuse the existing subscription
      // instead of adding a second handler.
      if (_debuggerEvents == null)
      {
        _debuggerEvents = dte.Events.DebuggerEvents;
        _debuggerListener = ServiceProvider.GetService(typeof(IAcfDebuggerListener)) as IAcfDebuggerListener;
        if (_debuggerListener != null)
          _debuggerListener.OnDebugModeChanged += OnDebugModeChanged;
      }

      AdjustSolutionConfiguration();

      // Zero means an existing solution was opened, so its projects are adjusted here. Projects in
      // a new solution are handled as they are added through OnAfterOpenProjectCore.
      if (isNewSolution == 0)
      {
        AdjustProjectsConfiguration();
      }
      return VSConstants.S_OK;
    }
    
    protected override int OnAfterOpenProjectCore(IVsHierarchy hierarchy, int added)
    {
      if (added == 1)
      {
        AdjustProjectsConfiguration();
      }

      // Saves the project being opened when any earlier step changed configurations or the
      // solution file.
      if (_saveNeeded)
      {
        int hr = Solution.SaveSolutionElement((uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_SaveIfDirty, hierarchy, 0);
        // A failed save throws before the flag is reset, so _saveNeeded stays set and the next
        // project open tries the save again.
        ErrorHandler.ThrowOnFailure(hr);
        _saveNeeded = false;
      }

      return VSConstants.S_OK;
    }

    /// <summary>
    /// Empties the lookup cache before a project closes so that no cached entries remain from the
    /// closing project.
    /// </summary>
    protected override int OnBeforeCloseProjectCore(IVsHierarchy hierarchy, int removed)
    {
      //Clear cache...
      CachedLookUp.RemoveAll();
      return base.OnBeforeCloseProjectCore(hierarchy, removed);
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public override int OnBeforeOpenSolution(string pszSolutionFilename)
    {
      // Default: no need to save to implement modification ...
      _saveNeeded = false;

      try
      {
        Regex fileTypeRegEx = new Regex("Microsoft Visual Studio Solution File, Format Version (?<version>\\d+.\\d+)",
                                        RegexOptions.IgnoreCase | RegexOptions.Singleline);

        Regex productTypeRegEx =
          new Regex("# (?<product>\\w+) Solution File, Format Version (?<version>\\d+.\\d+)",
                    RegexOptions.IgnoreCase | RegexOptions.Singleline);


        if (File.Exists(pszSolutionFilename))
        {

          Encoding encoding;
          Encoding defaultEncoding = Encoding.Unicode;

          bool needUpgradeVersion = false;
          // Starts at -1 because the loop also counts the first non-blank line it reads. For
          // example, two blank lines followed by the header take three reads, which gives 2.
          int blankLinesNumber = -1;
          string allText = string.Empty;
          string productNameString = "ZalveLia";

          using (StreamReader reader = File.OpenText(pszSolutionFilename))
          {
            string lineOne = string.Empty;
            // Avoid blank lines separators ...
            while (String.IsNullOrEmpty(lineOne) && !reader.EndOfStream)
            {
              lineOne = reader.ReadLine();
              blankLinesNumber++;
            }

            // Get 2nd line of input file ...
            string lineTwo = reader.ReadLine();

            // Save all other lines for editing later ...
            allText += reader.ReadToEnd();

            // No test possible without all checked lines to compare ...
            if (!String.IsNullOrEmpty(lineOne) && !String.IsNullOrEmpty(lineTwo))
            {
              // Implement double evaluation of the file syntax ...
              Match matchLineOne = fileTypeRegEx.Match(lineOne);
              Match matchLineTwo = productTypeRegEx.Match(lineTwo);

              if (matchLineOne.Success && matchLineTwo.Success)
              {
                string oneVersion = matchLineOne.Groups["version"].Value;

                productNameString = matchLineTwo.Groups["product"].Value;
                string twoVersion = matchLineTwo.Groups["version"].Value;

                // An upgrade is needed when either header line carries a version other than 11.00;
                // for example, "Format Version 10.00" on the first line sets this flag.
                needUpgradeVersion = !oneVersion.Equals("11.00", StringComparison.InvariantCulture)
                  || !twoVersion.Equals("11.00", StringComparison.InvariantCulture);
              }
            }

            // Read after the lines have been read, because that is when the reader has detected
            // the encoding, for example from a byte order mark.
            encoding = reader.CurrentEncoding;
          }

          // Prepare the new lines to insert from the 1st one and save ...
          if (needUpgradeVersion)
          {
            // Overwrites the file in Unicode: it keeps the leading blank lines, writes both header
            // lines as 11.00 with the product name that was matched, and then writes the rest of
            // the text unchanged.
            using (StreamWriter writer = new StreamWriter(pszSolutionFilename, false, defaultEncoding))
            {
              for (int i = 0; i < blankLinesNumber; i++)
              {
                writer.WriteLine(String.Empty);
              }

              writer.WriteLine("Microsoft Visual Studio Solution File, Format Version 11.00");
              writer.WriteLine(String.Format("# {0} Solution File, Format Version {1}", productNameString, "11.00"));
              writer.Write(allText);

              // Taking the writer's encoding means the check below sees Unicode after an upgrade
              // and does not convert the file a second time.
              encoding = writer.Encoding;
            }

            _saveNeeded = true;
          }

          // Converts the file only when it is not already Unicode and the
          // SolutionFileUnicodeConversion setting is on.
          if (! encoding.Equals(defaultEncoding) && Settings.SolutionFileUnicodeConversion)
          {
            // Save the updated file content in Unicode
            string fileContent = File.ReadAllText(pszSolutionFilename);
            File.WriteAllText(pszSolutionFilename, fileContent, defaultEncoding);
          }
        }
      }
      catch (Exception)
      {
        // Any failure while reading or rewriting the file is only logged, and the solution still
        // opens through the base call.
        if (AcfVsxPackage.logger != null)
        {
          AcfVsxPackage.logger.Warn("Solution not upgraded: Exception when trying to upgrade the solution in SolutionListener.OnBeforeOpenSolution(" + pszSolutionFilename + ")");
        }
      }

      return base.OnBeforeOpenSolution(pszSolutionFilename);
    }

    /// <summary>
    /// Simulation is added before Online, and every added configuration is activated, so when both
    /// are missing, Online ends up as the active configuration.
    /// </summary>
    private void AdjustSolutionConfiguration()
    {
      if (IsSimulationAllowed)
        AddSolutionConfiguration(Debugger.Simulation);
      AddSolutionConfiguration(Debugger.Online);
    }

    private void AddSolutionConfiguration(string name)
    {
      DTE dte = TreeSingleton.Instance.Dte;

      // Count is zero when the solution has no projects; in that case nothing is added.
      if (dte.Solution.Count == 0)
        return;

      if (!dte.Solution.SolutionBuild.SolutionConfigurations.Cast<SolutionConfiguration>().Any(config => config.Name == name))
      {
        SolutionConfiguration add = dte.Solution.SolutionBuild.SolutionConfigurations.Add(name, "", true);
        add.Activate();
        _saveNeeded = true;
      }
    }

    private void AdjustProjectsConfiguration()
    {
      DTE dte = TreeSingleton.Instance.Dte;

      if (dte.Solution.Count == 0)
        return;

      foreach (Project project in dte.Solution)
      {
        AddProjectConfiguration(project);
      }
    }

    /// <summary>
    /// Returns the boolean stored under the option name in the persisted config. It returns false
    /// when there is no config file, the key is missing, or any step throws.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private static bool CheckConfigFlag(string nodeOptionName)
    {
      try
      {
        bool ecoIsUsed = Persistence.VerifyIfConfigFileExists();
        if (ecoIsUsed)
        {
          var config = Persistence.ReadConfig();
          if (config != null && config.Contains(nodeOptionName))
            return Convert.ToBoolean(config[nodeOptionName]);
        }
      }
      catch (Exception)
      {
      }
      return false;
    }

    /// <summary>
    /// Set when the simulation permission changes outside design mode, and consumed by
    /// OnDebugModeChanged once design mode returns.
    /// </summary>
    private bool NeedToAdjustSimulationAccess { get; set; }
    
    private void FeaturePermissionEventHandler(object sender, FeaturePermissionAccessEventArgs e)
    {
      // Configurations are adjusted right away only in design mode. In any other mode the
      // adjustment is deferred through the flag.
      DBGMODE mode = VsShellUtilities.GetDebugMode(ServiceProvider);

      if (mode == DBGMODE.DBGMODE_Design)
        AdjustSolutionConfiguration();
      else
        NeedToAdjustSimulationAccess = true;
    }
    
    /// <summary>
    /// Gets the global matrix once and subscribes to simulation permission changes at that moment.
    /// If the service is missing it returns null, and the next access tries again.
    /// </summary>
    private IAcfGlobalFeatureMatrix FeatureMatrix
    {
      get
      {
        if (_globalFeatureMatrix == null)
        {
          IAcfFeatureMatrix service = ServiceProvider.GetService(typeof (SAcfFeatureMatrix)) as IAcfFeatureMatrix;
          if (service != null)
          {
            _globalFeatureMatrix = service.GetGlobalFeatureMatrix();

            //prepare simulation configuration event
            IAcfFeaturePermission featurePermissionSimulation = FeaturePermissionSimulation;
            featurePermissionSimulation.FeaturePermissionAccessChanged += FeaturePermissionEventHandler;
          }
        }
        return _globalFeatureMatrix;
      }
    }

    /// <summary>
    /// Returns false when the matrix service is unavailable, when no permission is returned, or
    /// when the permission is not allowed.
    /// </summary>
    private bool IsSimulationAllowed
    {
      get
      {
        bool result = false;

        if (FeatureMatrix != null)
        {
          IAcfFeaturePermission featurePermissionSimulation = FeaturePermissionSimulation;
          if (featurePermissionSimulation != null && featurePermissionSimulation.IsAllowed())
            result = true;
        }

        return result;
      }
    }

    /// <summary>
    /// Builds a ReadWrite permission for the package's Simulation feature on every access. It
    /// dereferences FeatureMatrix directly, so callers must check FeatureMatrix for null first.
    /// </summary>
    private IAcfFeaturePermission FeaturePermissionSimulation
    {
      get
      {
        IAcfFeaturePermission result = FeatureMatrix.New(FeatureMatrix.New(
                                                            FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Simulation"),
                                                        AcfFeaturePermissionAccess.ReadWrite);
        return result;
      }
    }

    protected override void Dispose(bool disposing)
    {
      // The _disposed flag keeps a second Dispose call from unsubscribing again.
      if (!_disposed)
      {
        if (disposing)
        {
          // Force to stop listening to debug mode change ...
          if (_debuggerEvents != null)
            _debuggerListener.OnDebugModeChanged -= OnDebugModeChanged;

          // Force to stop listening to simulation license change ...
          if (_globalFeatureMatrix != null)
            _globalFeatureMatrix.FeaturePermissionAccessChanged -= FeaturePermissionEventHandler;
        }

        _disposed = true;
      }
    }

    private void OnDebugModeChanged(AcfDBGMODE mode)
    {
      // Acts only when a permission change was deferred and the debugger has returned to design
      // mode. The flag is cleared first so the adjustment runs once.
      if (NeedToAdjustSimulationAccess && mode == AcfDBGMODE.DBGMODE_Design)
      {
        NeedToAdjustSimulationAccess = false;
        AdjustSolutionConfiguration();
      }
    }

    #endregion
  }
}

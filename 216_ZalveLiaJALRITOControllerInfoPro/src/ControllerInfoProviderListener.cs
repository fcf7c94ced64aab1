/*
 * Listens to solution events and clears the import provider's static controller info when a
 * project is about to close, if that project is an ACF project. A project counts as ACF when its
 * root name exactly matches, case included, the name of a project in the IAcfSolution service.
 */
using System;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.JALRITO.ControllerInfoProvider.Info;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf;


namespace ZalveLia.JALRITO.ControllerInfoProvider.Vsx
{
  public class ControllerInfoProviderListener : SolutionListener
	{
    public ControllerInfoProviderListener(IServiceProvider serviceProvider)
      : base(serviceProvider)
    {
      _package = serviceProvider;
    }
    /// <summary>
    /// The base handler runs first and its result is returned unchanged. The reset is only an extra
    /// step.
    /// </summary>
    protected override int OnBeforeCloseProjectCore(IVsHierarchy hierarchy, int removed)
    {
      int result = base.OnBeforeCloseProjectCore(hierarchy, removed);
      if (IsAcfProject(hierarchy))
      {
        ImportControllerInfoProvider.ResetControllerInfo();
      }
      return result;
    }
    private bool IsAcfProject(IVsHierarchy hierarchy)
    {
      string projectName = GetProjectName(hierarchy);

      if (string.IsNullOrEmpty(projectName))
      {
        return false;
      }

      IAcfProject project = GetAcfProject(projectName);
      return (project != null);
    }

    /// <summary>
    /// A null hierarchy gives an empty name, which IsAcfProject treats as not ACF. The HRESULT from
    /// GetProperty is not checked.
    /// </summary>
    private string GetProjectName(IVsHierarchy hierarchy)
    {
      if (hierarchy == null)
      {
        return string.Empty;
      }

      object val;
      hierarchy.GetProperty((uint)VSConstants.VSITEMID.Root, (int)__VSHPROPID.VSHPROPID_Name, out val);
      return val.ToString();
    }

    /// <summary>
    /// Returns null when IAcfSolution is unavailable or no name matches. The first matching project
    /// wins.
    /// </summary>
    private IAcfProject GetAcfProject(string projectName)
    {
      IAcfSolution solution = _package.GetService(typeof(IAcfSolution)) as IAcfSolution;

      if (solution == null)
      {
        return null;
      }

      foreach (IAcfProject project in solution.Projects)
      {
        string name = project.Name;

        if (string.Equals(name, projectName))
        {
          return project;
        }
      }
      return null;
    }

    private readonly IServiceProvider _package;
      
  }
}

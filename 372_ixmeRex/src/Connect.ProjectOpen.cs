namespace ixmeRex
{
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;
  using ixmeRex.WorkBench;

  public partial class Connect
  {
    /// <summary>
    /// When the first project of the session opens, every project of the solution gets the save
    /// event that saves the devices' configurations with it.
    /// </summary>
    public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
    {
      if (!projectOpened)
      {
        var solution = WorkbenchFunctions.GetSolution();
        if (solution != null)
        {
          AttachProjectSaveEvent(solution);
          projectOpened = true;
        }
      }
      return VSConstants.S_OK;
    }
  }
}

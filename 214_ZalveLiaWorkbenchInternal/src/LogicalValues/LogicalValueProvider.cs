using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;

namespace ZalveLia.Workbench.Internal.LogicalValues
{
  /// <summary>
  /// The logical values port: the logical value set on each variable, kept as a variable access
  /// (a subscription that only holds the value). A variable is found by its full name among the
  /// variables of the open projects' resources.
  /// </summary>
  public sealed class LogicalValueProvider : ILogicalValueProvider, SLogicalValues
  {
    private readonly IServiceProvider services_;
    private readonly List<IAcfVariableAccess> accesses_ = new List<IAcfVariableAccess>();

    /// <param name="services">Where the open solution is found.</param>
    public LogicalValueProvider(IServiceProvider services)
    {
      services_ = services;
    }

    public IEnumerable<IAcfVariableAccess> GetAllVariableAccess()
    {
      return accesses_.Where(a => a.LogicalValue != null).ToList();
    }

    /// <summary>
    /// Sets the value on the access of the open projects' variable of this name, made when the
    /// variable has none (it replaces the access of a variable of that name that is gone); a name
    /// that no variable of the open projects has sets nothing.
    /// </summary>
    public void SetLogicalValue(string fullName, IAcfValue value)
    {
      IAcfVariable variable = FindVariable(fullName);
      if (variable == null)
        return;
      IAcfVariableAccess access = accesses_.FirstOrDefault(a => a.Variable == variable);
      if (access == null)
      {
        accesses_.RemoveAll(a => a.Variable.FullName == fullName);
        access = new AcfMonitoringSubscription { Variable = variable };
        accesses_.Add(access);
      }
      access.LogicalValue = value;
    }

    private IAcfVariable FindVariable(string fullName)
    {
      var solution = services_.GetService(typeof(IAcfSolution)) as IAcfSolution;
      if (solution == null)
        return null;
      return solution.Projects
        .SelectMany(p => p.CamProject.GetCollectionsItems<IAcfConfiguration>())
        .SelectMany(c => c.GetCollectionsItems<IAcfResource>()).OfType<IAcfVariableCollectionProvider>()
        .SelectMany(r => r.Variables).FirstOrDefault(v => v.FullName == fullName);
    }
  }
}

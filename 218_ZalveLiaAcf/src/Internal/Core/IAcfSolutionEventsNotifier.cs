/*
 * Declares events around the solution and project lifecycle. Project events carry
 * SolutionEventProjectArgs with the project and added and removed flags, and solution events carry
 * arguments that hold no data.
 */
using System;

namespace ZalveLia.Acf.Internal.Core
{
  public interface IAcfSolutionEventsNotifier
  {
    event EventHandler<SolutionEventProjectArgs> ProjectOpened;
    event EventHandler<SolutionEventProjectArgs> ProjectLoaded;
    event EventHandler<SolutionEventProjectArgs> ProjectClosing;
    event EventHandler<SolutionEventProjectArgs> ProjectUnloading;
    event EventHandler<SolutionEventArgs> SolutionOpened;
    event EventHandler<SolutionEventArgs> SolutionClosing;
    event EventHandler<SolutionEventArgs> SolutionClosed;
  }
}

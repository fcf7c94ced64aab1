using System.Runtime.CompilerServices;

// A graphic terminal project built around an application already open in the editor stands in an
// empty solution of its own (CcwSolution's parameterless constructor).
[assembly: InternalsVisibleTo("SELDALOR.AutomationInterface.GraphicTerminal")]

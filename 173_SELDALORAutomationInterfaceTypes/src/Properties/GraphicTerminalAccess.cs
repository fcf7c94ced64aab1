using System.Runtime.CompilerServices;

// The graphic terminal project-factory plug-in implements the internal ICcwProjectFactory too.
[assembly: InternalsVisibleTo("SELDALOR.AutomationInterface.GraphicTerminal")]

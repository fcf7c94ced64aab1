using System.Runtime.CompilerServices;

// The drive project-factory plug-in implements the internal ICcwProjectFactory too.
[assembly: InternalsVisibleTo("SELDALOR.AutomationInterface.Drive")]

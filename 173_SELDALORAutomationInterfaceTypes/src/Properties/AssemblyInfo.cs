using System.Runtime.CompilerServices;

// ICcwProjectFactory is internal; the automation-interface host and its MEF project-factory plug-ins use it.
[assembly: InternalsVisibleTo("SELDALOR.AutomationInterface")]
[assembly: InternalsVisibleTo("SELDALOR.AutomationInterface.Safety")]

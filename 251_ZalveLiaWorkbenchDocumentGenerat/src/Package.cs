using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
/// ZalveLia package
using ZalveLia.Workbench.Aam;
using System.IO;
using System.Reflection;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench.DocumentGenerator
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF) to do it:
    /// it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    /// </summary>
    // This attribute tells the registration utility (regpkg.exe) that this class needs
    // to be registered as package.
    //
    // A Visual Studio component can be registered under different regitry roots;
    // for instance when you debug your package you want to register it in the experimental hive.
	// this regitery root should not be used for other purpose than for Visual Studio DLL (not the Package part).
	[DefaultRegistryRoot("Software\\ZalveLia\\Acp\\1.2")]
    // Creates an entry in the registry to load the package with a command line any time visual studio is started with a .sln
    // See the Microsoft.VsSDK.DefGuidList.pkgdef file that locates it on the registry:
    //
    //      [$RootKey$\Packages\{1b2a8f63-9fb8-4dd9-9315-b965cda2ace9}\1.0]
    //      "InstalledByMsi"=dword:00000001
    //
    // Change this GUID everytime your want to release an updated version.
	[Guid(GuidList.guidZalveLia_DocumentGeneratorPkgString)] 
    // This attribute is used to register the informations needed to show the this package in the Help/About dialog of Visual Studio
	[InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    // In order be loaded inside Visual Studio in a machine that has not the VS SDK installed, 
    // package needs to have a valid load key (it can be requested at http://msdn.microsoft.com/vstudio/extend/). This attributes tells the shell that this 
    // package has a load key embedded in its resources.
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideLoadKey("Standard", "1.0", "Document Generator", "ZalveLia", 104)]
	// this attribute says to the Visual Studio GUI framework to install on MenuResource list, so, Visual Studio has to know where find this resources
    // see: https://docs.microsoft.com/en-us/previous-versions/visualstudio/visual-studio-2013/bb166460(v=vs.120)
    //      https://docs.microsoft.com/en-us/visualstudio/extensibility/installations-part-2-registration-and-configuration
    [ProvideMenuResource("VSPackage.ctmenu", 1)]
    public sealed class DocumentGeneratorPackage : Acf.VsxBase.Shell.AcfPackage
    {
        /// <summary> Shared logger for this class. </summary>
        static log4net.ILog _logger;
		/// <summary>
		/// Runs once per process before any instance exists, so the logger is configured before the
		/// constructor, Initialize and command handlers log.
		/// </summary>
		static DocumentGeneratorPackage()
		{
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // ConfigureAndWatch rereads the XML file whenever it changes, so logging levels can be
            // adjusted without restarting the shell. The file must sit next to this assembly.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(dir + @"\ZalveLia.DocumentGeneratorPackage.config.xml"));
            // Other classes get their loggers from the same type, so all log output shares this
            // logger name and configuration.
            _logger = log4net.LogManager.GetLogger(typeof(DocumentGeneratorPackage));
            _logger.Info("Logger created.");
		}
        public DocumentGeneratorPackage()
        {
            _logger.Info("{}");
        }
        
        
        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// <remarks> Initialize() cannot be used to add new commands to Visual Studio as it is initiated </remarks>
        /// </summary>
        protected override void Initialize()
        {
            _logger.Info("{");
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            // The base package must be initialized before shell monitoring starts or any service
            // is requested.
            base.Initialize();
            // Command registration is delayed until PostZombieInitialize, which runs after the
            // shell leaves its startup state.
            StartVsShellPropertyChangesMonitoring();
            _logger.Info("}");
		}
        /// <summary>
        /// Extends Initialize() as Initialize() of base class Package is too early to add commands.
        /// <remarks>Inject the desired Visual Studio C# code here in order to insert a new command into Visual Studio</remarks>
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void PostZombieInitialize()
        {
            //
            // This is injected C# code - that will be called after the initial startup of DLL and Visual Studio that is installed
            // - It will run within Visual Studio tool
            // - This is API C# code to inject a new menu and to connect this C# to an incoming event from Visual Studio (s.a.);
            //      specifically this C# injected code will run as one or more ZalveLia DLL's are loaded into VS2008's working space.
            
            try
            {
                // run base code to create normal Visual Studio environment
                base.PostZombieInitialize();
                // then INJECT our command (see hints in code comments) in order to support and Visual Studio command for a custom ZalveLia DocGen (Document Generator)
                IMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
                // Without the menu service no command is added, so both print entries are missing
                // while the package still loads.
                if (null != mcs)
                {
                    // Command 256 in the package's own command set must match the command id
                    // declared in the menu resource. It has no status handler, so it stays enabled
                    // even when no solution is loaded.
                    CommandID menuCommandID = new CommandID(GuidList.guidZalveLia_DocumentGeneratorCmdSet, 256);
                    MenuCommand menuItem = new MenuCommand(OnPrint, menuCommandID);
                    // Registering 227 of the standard command set means this package also handles
                    // the shell's own print command.
                    mcs.AddCommand(menuItem);
                    // the following inject code will add the standard Visual Studio 2008 print command; Yaaay!
                    addCommand(mcs,
                        Microsoft.VisualStudio.VSConstants.GUID_VSStandardCommandSet97,
                        227,
                        OnPrint,
                        onQueryPrint);
                }
                else
                    Trace.TraceError("Impossible to get an IMenuCommandService");
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported but not rethrown, so a broken command
                // registration cannot stop the shell from loading the package.
                _logger.Fatal(ex.Message, ex);
                ZalveLia.Acf.Core.Shell.IAcfUIShell ui = GetService(typeof(Acf.Core.Shell.SAcfUIShell)) as Acf.Core.Shell.IAcfUIShell;
                // The error is shown to the user only if the UI shell service exists; otherwise
                // only the log keeps it.
                if (null != ui)
                {
                    ui.ReportError("Package PostZombieInitialize", ex, null, string.Empty);
                }
            }
        }

        /// <summary>
        /// Execute injected code - whenever the user's environment is capable of printing
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        void onQueryPrint(object sender, EventArgs e)
        {
            _logger.Info("{");
            // The cast holds only because addCommand attaches this handler to an OleMenuCommand;
            // attaching it to a plain MenuCommand would throw.
            OleMenuCommand menuCommand = (OleMenuCommand)sender;
            // Enable the print command:
            // * if there is a solution loaded
            menuCommand.Enabled = (null != Generator.GetSolution());
            _logger.Info("}");
        }

        /// <summary>
        /// Helper method, to add some commands associated with the package.
        /// <remarks>menuGroup = Visual Studio UID and cmdID are used to separate all functions that can be applied via Visual Studio menus</remarks>
        /// </summary>
        /// <param name="mcs">used for to gain access to the injected interface</param>
        /// <param name="menuGroup">Visual Studio Unique ID (UID) and note that this concept is used in many places across VS</param>
        /// <param name="cmdID">function number for method to be added for this package</param>
        /// <param name="commandEvent">method</param>
        /// <param name="queryEvent">optional event used depending on context</param>
        static void addCommand(IMenuCommandService mcs, Guid menuGroup, int cmdID, EventHandler commandEvent, EventHandler queryEvent)
        {
            _logger.Info("{");
            CommandID id = new CommandID(menuGroup, cmdID);
            OleMenuCommand command = new OleMenuCommand(commandEvent, id);
            // A null handler leaves the command's status as it was created, enabled and visible.
            if (null != queryEvent)
                command.BeforeQueryStatus += queryEvent;
            mcs.AddCommand(command);
            _logger.Info("}");
        }

        // ----------------------------------------------------------------------
        // Command event handler: Print Sample
        // ----------------------------------------------------------------------
        /// <summary>
        /// This is injected code - a completion function that will be called when VS
        /// executes the injected an menu and related event.
        /// </summary>
        /// <param name="sender">provides handle to EVENT</param>
        /// <param name="e">any arguments for this EVENT</param>
        void OnPrint(object sender, EventArgs e)
        {
            _logger.Info("{");
            // A new generator is created for each print, so no solution or selection is kept from
            // an earlier run.
            Generator g = new Generator();
            g.Print();
            _logger.Info("}");
        }
    }
}

using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

using EnvDTE;

using ZalveLia.Workbench.Controls.BlockLibrary;
using ZalveLia.Acf.Core.Shell;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
namespace ZalveLia.Workbench.BlockLibrary
{
    [PackageRegistration( UseManagedResourcesOnly = true )]
    [InstalledProductRegistration( "#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource( "Menus.ctmenu", 1 )]
    [ProvideToolWindow(typeof(BlockLibraryToolWindow), Style = VsDockStyle.Linked, MultiInstances = false, Transient = false, Orientation = ToolWindowOrientation.Left)]
    [ProvideOptionPage( typeof( BlockLibraryOptionPage ), "Block Library Settings", "General", 150, 151, true )]
    [ProvideProfile( typeof( BlockLibraryOptionPage ), "ACP Settings", "Block Library Settings", 151, 150, true, DescriptionResourceID = 152 )]
    [Guid( BlockLibraryVsx.GuidBlockLibraryPkgString )]
    public sealed class BlockLibraryPackage : Package
    {
        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require 
        /// any Visual Studio service because at this point the package object is created but 
        /// not sited yet inside Visual Studio environment. The place to do all the other 
        /// initialization is the Initialize method.
        /// </summary>
        public BlockLibraryPackage()
        {
            Trace.WriteLine( string.Format( CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString() ) );
        }

        /// <summary>
        /// This function is called when the user clicks the menu item that shows the 
        /// tool window. See the Initialize method to see how the menu item is associated to 
        /// this function using the OleMenuCommandService service and the MenuCommand class.
        /// </summary>
        private void ShowToolWindow( object sender, EventArgs e )
        {
            // Get the instance number 0 of this tool window. This window is single instance so this instance
            // is actually the only one.
            // The last flag is set to true so that if the tool window does not exists it will be created.
            ToolWindowPane window = this.FindToolWindow( typeof( BlockLibraryToolWindow ), 0, true );
            // A missing pane or frame means creation failed. This is raised as an error rather
            // than ignored.
            if ( (null == window) || (null == window.Frame) )
            {
                throw new NotSupportedException( Resources.CanNotCreateWindow );
            }
            IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
            // Show returns an HRESULT, and this turns a failure code into an exception instead of
            // dropping it.
            Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(windowFrame.Show());
        }

        /////////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation
        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine( string.Format( CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString() ) );
            base.Initialize();

            // Add our command handlers for menu (commands must exist in the .vsct file)
            OleMenuCommandService mcs = this.GetService( typeof( IMenuCommandService ) ) as OleMenuCommandService;
            // Without the menu command service, no menu command is registered, and the window
            // cannot be opened from the menu.
            if ( null != mcs )
            {
                // Create the command for the tool window
                CommandID toolwndCommandID = new CommandID( BlockLibraryVsx.GuidBlockLibraryCmdSet, (int)BlockLibraryVsx.CmdidBlockLibrary );
                // The command set GUID and id must match those declared in the menu resource,
                // otherwise the menu item never reaches ShowToolWindow.
                MenuCommand menuToolWin = new MenuCommand( new EventHandler( ShowToolWindow ), toolwndCommandID );
                mcs.AddCommand( menuToolWin );
            }
            
            // Look up if some settings have been set on the ACP settings page
            DTE dte = GetGlobalService( typeof( DTE ) ) as DTE;
            // The category and page names must match the ProvideOptionPage registration strings
            // "Block Library Settings" and "General". Reading the page is expected to run
            // LoadSettingsFromStorage, which pushes the stored display mode into the settings
            // singleton.
            EnvDTE.Properties props = (null != dte) ? dte.get_Properties( "Block Library Settings", "General" ) : null;
        }

        #endregion
    }
}

using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using LORLEVEX.Utilities.WinForms;

namespace SELDALOR.UserManual
{
    // The assembly is map to VS12.0, there is no VS 2013.  
    // VS2013 starts with VS12.
    [PackageRegistration(UseManagedResourcesOnly = true)]
    // This attribute is used to register the information needed to show this package
    // in the Help/About dialog of Visual Studio.
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [Guid(GuidList.GuidUserManualPkgString)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    public sealed class UserManualPackage : Package
    {
        #region Constructor

        /// <summary>
        /// Creates the package
        /// </summary>
        public UserManualPackage()
        {

        }

        #endregion

        /////////////////////////////////////////////////////////////////////////////
        // Overridden Package Implementation
        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            // Base runs first so GetService can reach Visual Studio services.
            base.Initialize();

            // Add our command handlers for menu (commands must exist in the .vsct file)
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            // When the service is unavailable, no command is added and the menu item opens
            // nothing.
            if (null != mcs)
            {
                // Create the command for the menu item.
                CommandID menuCommandID = new CommandID(GuidList.GuidUserManualCmdSet, (int)PkgCmdIdList.CmdidDeviceManual);
                MenuCommand menuItem = new MenuCommand(MenuItemCallback, menuCommandID);
                mcs.AddCommand(menuItem);
            }
        }

        /// <summary>
        /// This function is the callback used to execute a command when the a menu item is clicked.
        /// See the Initialize method to see how the menu item is associated to this function using
        /// the OleMenuCommandService service and the CommandID object.
        /// </summary>
        private void MenuItemCallback(object sender, EventArgs e)
        {
            // Showing with an owner keeps the manual window above that window, and the owner is
            // brought back to the top on close. Clicking again while the window is open does
            // nothing.
            ManualForm.ShowManualForm(Win32WindowWrapper.CurrentProcessWindow);
        }
        #endregion

    }
}

/*
 * Registers the workbench's standard menu items and groups with the global menu service and
 * supplies their handlers. Cut, Copy, Paste and Delete are OLE commands: each gets a CommandID,
 * and its query and invoke delegates forward to the window frame that the shell's selection
 * monitor reports as current. Properties is a plain command that is always shown and enabled and
 * opens the Properties window. RegisterGlobalCommands adds every item before placing the items
 * into groups by id.
 */
using System;
using System.ComponentModel.Design;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Workbench.Aam.Core.Menu;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;


namespace ZalveLia.Workbench.Core.Menu
{
    public static class WbMenuItemIds
    {
        #region constant fields

            /// <summary>
            /// Bit masks tested against the cmdf flags that QueryStatus returns in CommandQuery.
            /// </summary>
            private const int ENABLED   = 0x0002;
            private const int INVISIBLE = 0x0010;
            private const int CHECKED   = 0x0004;
            private const int SUPPORTED = 0x0001;


            /// <summary>
            /// Item and group ids are plain strings, and the same string is the key for handlers,
            /// command ids and key bindings.
            /// </summary>
            public const string GroupPaste      = "ZalveLia.Workbench.GroupPaste";
            public const string GroupEdit       = "ZalveLia.Workbench.GroupEdit";
            public const string GroupProperties = "ZalveLia.Workbench.GroupProperties";

            public const string Cut        = "ZalveLia.Workbench.Cut";
            public const string Copy       = "ZalveLia.Workbench.Copy";
            public const string Paste      = "ZalveLia.Workbench.Paste";
            public const string Delete     = "ZalveLia.Workbench.Delete";
            public const string Properties = "ZalveLia.Workbench.Properties";

        #endregion



        public static void RegisterGlobalCommands( IWbGlobalMenuService menuService )
        {
            // OLE items map to the standard command set and its command ids, so the active window
            // frame decides their state and executes them.
            AddOleCommand(
                          menuService,
                          WbMenuItemIds.Cut,
                          Globalization.Common.MenuItem_Cut,
                          Globalization.Common.Cut_Icon,
                          VsMenus.guidStandardCommandSet97,
                          (int) VSConstants.VSStd97CmdID.Cut
                         );

            AddOleCommand(
                          menuService,
                          WbMenuItemIds.Copy,
                          Globalization.Common.MenuItem_Copy,
                          Globalization.Common.Copy_Icon,
                          VsMenus.guidStandardCommandSet97,
                          (int) VSConstants.VSStd97CmdID.Copy
                         );

            AddOleCommand(
                          menuService,
                          WbMenuItemIds.Paste,
                          Globalization.Common.MenuItem_Paste,
                          Globalization.Common.Paste_Icon,
                          VsMenus.guidStandardCommandSet97,
                          (int) VSConstants.VSStd97CmdID.Paste
                         );

            AddOleCommand(
                          menuService,
                          WbMenuItemIds.Delete,
                          Globalization.Common.MenuItem_Delete,
                          Globalization.Common.Delete_Icon,
                          VsMenus.guidStandardCommandSet97,
                          (int) VSConstants.VSStd97CmdID.Delete
                         );

            // Properties bypasses OLE routing, with CommandGoodQuery and ShowPropertyWindow as its
            // query and invoke delegates.
            AddCommand(
                       menuService,
                       WbMenuItemIds.Properties,
                       Globalization.Common.MenuItem_Properties,
                       Globalization.Common.Properties_Icon,
                       CommandGoodQuery,
                       ShowPropertyWindow
                      );

            // Groups list items by ascending priority, so the edit group reads Cut, Copy, Paste,
            // Delete.
            menuService.AddMenuItemToGroup( WbMenuItemIds.GroupEdit, WbMenuItemIds.Cut,        100 );
            menuService.AddMenuItemToGroup( WbMenuItemIds.GroupEdit, WbMenuItemIds.Copy,       200 );
            menuService.AddMenuItemToGroup( WbMenuItemIds.GroupEdit, WbMenuItemIds.Paste,      300 );
            menuService.AddMenuItemToGroup( WbMenuItemIds.GroupEdit, WbMenuItemIds.Delete,     400 );

            // Paste is also placed alone in its own group, so a menu using that group shows only
            // Paste.
            menuService.AddMenuItemToGroup( WbMenuItemIds.GroupPaste, WbMenuItemIds.Paste, 300 );

            menuService.AddMenuItemToGroup( WbMenuItemIds.GroupProperties, WbMenuItemIds.Properties, 100 );
        }



        private static void AddCommand(
                                       IWbGlobalMenuService            menuService,
                                       string                          id,
                                       string                          text,
                                       System.Drawing.Icon             icon,
                                       Action<IWbMenuCommand> commandQuery,
                                       Action<IWbMenuCommand> commandInvoke
                                      )
        {
            menuService.AddMenuItem( id, text, isDynamic: false, icon: icon );

            // Registers the query and invoke delegates under this id through the service's
            // GetHandler, with null as the second argument.
            menuService.GetHandler( id, null, commandQuery, commandInvoke );
        }



        /// <summary>
        /// Unlike AddCommand, this also records a CommandID built from menuGroup and commandID,
        /// which CommandQuery and CommandInvoke read back from the command's item.
        /// </summary>
        public static void AddOleCommand(
                                         IWbGlobalMenuService     menuService,
                                         string                   id,
                                         string                   text,
                                         System.Drawing.Icon      icon,
                                         Guid                     menuGroup,
                                         int                      commandID
        )
        {
            menuService.AddMenuItem( id, text, isDynamic: false, icon: icon );

            menuService.AddCommandID( id, new CommandID( menuGroup, commandID ) );

            menuService.GetHandler( id, null, CommandQuery, CommandInvoke );
        }
		

        private static void CommandGoodQuery(
                                             IWbMenuCommand menuCommand
                                            )
        {
            // Sets visible and enabled whatever the context; checked keeps its false default.
            menuCommand.IsVisible = menuCommand.IsEnabled = true;
        }
		
        private static void CommandQuery(
                                  IWbMenuCommand menuCommand
                                 )
        {
            IOleCommandTarget commandTarget = GetOleCommandTarget();

            // The item's CommandID is read before the target check, so the item must have one.
            var menuGroup = menuCommand.MenuItem.CommandID.Guid;

            // With no current frame target, the command keeps the hidden, disabled defaults from
            // CreateCommand.
            if( commandTarget == null )
            {
                return;
            }

            // A single OLECMD entry carries the command id, and QueryStatus fills its cmdf field
            // with the target's flags.
            var olecmds = new[]
                          {
                              new OLECMD
                              {
                                  cmdID = (uint) menuCommand.MenuItem.CommandID.ID,
                                  cmdf  = (uint) OLECMDF.OLECMDF_INVISIBLE
                              }
                          };

            int hr = commandTarget.QueryStatus( ref menuGroup, 1, olecmds, IntPtr.Zero );

            OLECMD result = olecmds[0];

            // A not-supported result or a missing supported bit leaves the defaults, and only S_OK
            // copies the flags. For example, cmdf 0x3 gives enabled, unchecked and visible, while
            // 0x13 gives enabled but hidden.
            var supported = (result.cmdf & SUPPORTED) == SUPPORTED;

            if( hr == ( int ) Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED )
            {
                return;
            }

            if( !supported )
            {
                return;
            }

            if( hr == VSConstants.S_OK )
            {
                menuCommand.IsEnabled = ( result.cmdf & ENABLED ) == ENABLED;
                menuCommand.IsChecked = ( result.cmdf & CHECKED ) == CHECKED;
                menuCommand.IsVisible = !((result.cmdf & INVISIBLE) == INVISIBLE);
                return;
            }
        }
		

        private static void CommandInvoke(
                                   IWbMenuCommand menuCommand
                                  )
        {
            // Executes the command on the current frame's target with default options and no input
            // or output arguments.
            IOleCommandTarget commandTarget = GetOleCommandTarget();

            var menuGroup = menuCommand.MenuItem.CommandID.Guid;

            commandTarget.Exec( ref menuGroup,
                                (uint)menuCommand.MenuItem.CommandID.ID,
                                (uint)OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT,
                                IntPtr.Zero,
                                IntPtr.Zero );
        }



        /// <summary>
        /// Asks the shell's selection monitor for the current window frame; returns null when that
        /// value is not a frame or the frame does not implement IOleCommandTarget.
        /// </summary>
        public static IOleCommandTarget GetOleCommandTarget()
        {
            var monitorSelection = (IVsMonitorSelection)Package.GetGlobalService(typeof(SVsShellMonitorSelection));

            object value;

            monitorSelection.GetCurrentElementValue((uint)VSConstants.VSSELELEMID.SEID_WindowFrame, out value);

            var windowFrame = value as IVsWindowFrame;

            return windowFrame as IOleCommandTarget;
        }



        private static void ShowPropertyWindow(
                                       IWbMenuCommand menuCommand
                                      )
        {
            // Opens the Properties window and ignores the command argument.
            Acf.VsxBase.Utility.VsCommandHelper.ShowPropertiesWindow();
        }
	}
}

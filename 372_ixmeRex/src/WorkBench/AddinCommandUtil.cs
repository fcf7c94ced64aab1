/*
 * Installs an add-in command button on a Visual Studio command bar. SetUpMenus is the entry point.
 * It first calls FindCommandBar, which fills the shared _barsList once and then asks the shell's
 * IVsProfferCommands for the bar by group GUID and menu ID. CleanOldCommands then removes controls
 * whose captions match. Last, AddMenuItem finds or creates the named command and adds its control
 * at position 1. The static _isInitCommandBar flag and _barsList are shared by all callers for the
 * life of the process.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using ZalveLia.Acf.VsxBase.Utility;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using CommandBars = Microsoft.VisualStudio.CommandBars.CommandBars;

#endregion

namespace ixmeRex.WorkBench
{
    /// <summary>
    /// Add addin menu.
    /// </summary>
    public static class AddinCommandUtil
    {
        /// <summary>
        /// Set only at the end of InitCommandBars. If the walk throws, the flag stays false and the
        /// next call walks the bars again.
        /// </summary>
        private static bool _isInitCommandBar;
        /// <summary>
        /// Maps each bar's localized name to the bar, including bars nested in popups.
        /// SearchForCommandBar reads from this list.
        /// </summary>
        private static SortedList<string, CommandBar> _barsList = new SortedList<string, CommandBar>();

        /// <summary>
        /// Init command bar.
        /// </summary>
        /// <param name="barsList"></param>
        /// <param name="ApplicationObject"></param>
        public static void InitCommandBars(ref SortedList<string, CommandBar> barsList, DTE2 ApplicationObject)
        {
           
                // The walk happens once. On later calls the barsList argument is left untouched,
                // even if it is a different list.
                if (!_isInitCommandBar)
                {
                    var bars = ApplicationObject.CommandBars as CommandBars;
                    if (bars != null)
                        foreach (CommandBar bar in bars)
                        {
                            // The indexer is used rather than Add, so two bars with the same local
                            // name do not throw: the later one replaces the earlier.
                            barsList[bar.NameLocal] = bar;
                            InitCommandBar(bar, ref barsList);
                        }
                    else
                        throw new NullReferenceException("CommandBars");
                }
            _isInitCommandBar = true;
        }

        /// <summary>
        /// Init command bar.
        /// </summary>
        /// <param name="bar"></param>
        /// <param name="barsList"></param>
        public static void InitCommandBar(CommandBar bar, ref SortedList<string, CommandBar> barsList)
        {
            // Only popup controls are followed. Each popup's bar is recorded and then searched in
            // turn, so menus nested at any depth get entries.
            foreach (CommandBarControl control in bar.Controls)
            {
                var popup = control as CommandBarPopup;
                if (popup == null) continue;
                barsList[popup.CommandBar.NameLocal] = popup.CommandBar;
                InitCommandBar(popup.CommandBar, ref barsList);
            }
        }

        /// <summary>
        /// Search for command in command bar.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static CommandBar SearchForCommandBar(string key)
        {
            // Keys exist only after FindCommandBar has run InitCommandBars on this list. An
            // unknown key throws KeyNotFoundException.
            return _barsList[key];
        }

        /// <summary>
        /// Clean old command bar.
        /// </summary>
        /// <param name="bar"></param>
        /// <param name="cmdCaption"></param>
        /// <param name="AddInInstance"></param>
        public static void CleanOldCommands(CommandBar bar, string cmdCaption, AddIn AddInInstance)
        {
            // The controls are copied to a list first, so deleting them does not change the
            // collection being enumerated.
            List<CommandBarControl> controlCol = bar.Controls.OfType<CommandBarControl>().ToList();

            string captionFullName = typeof (Connect).FullName + "." + cmdCaption;

            foreach (CommandBarControl control in controlCol)
            {
                string currentCaptionFullName = AddInInstance.ProgID + "." + control.Caption;
                // The target name uses Connect's full type name while each control's name uses the
                // add-in's ProgID. A control therefore matches only when the ProgID equals that
                // type name and the captions are equal.
                if (string.Compare(currentCaptionFullName, captionFullName, StringComparison.InvariantCulture) != 0) continue;
                // Every matching control is removed, not just the first.
                SafeDeleteCommandBarControl(control, false);
            }
        }

        /// <summary>
        /// Safe delete comman bar control.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="temporary"></param>
        public static void SafeDeleteCommandBarControl(CommandBarControl control, object temporary)
        {
            // Any exception from Delete is swallowed, so one control that fails to delete does not
            // stop the removal of the rest.
            try
            {
                control.Delete(temporary);
            }
            catch
            {
            }
        }


        /// <summary>
        ///     Find command bar by Id.
        /// </summary>
        /// <param name="guidCmdGroup"></param>
        /// <param name="menuId"></param>
        /// <param name="ApplicationObject"></param>
        /// <returns></returns>
        public static CommandBar FindCommandBar(Guid guidCmdGroup, uint menuId, DTE2 ApplicationObject)
        {
            // Fills _barsList before the lookup, although the lookup itself goes through
            // IVsProfferCommands and not through the list.
            InitCommandBars(ref _barsList, ApplicationObject);

            var sp = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider) ApplicationObject);

            var profferCmds = sp.GetService(typeof (IVsProfferCommands)) as IVsProfferCommands;

            if (profferCmds != null)
                return profferCmds.FindCommandBar(IntPtr.Zero, ref guidCmdGroup, menuId) as CommandBar;
            return null;
        }


        /// <summary>
        ///     Creates a command bar control for the command.
        /// </summary>
        /// <param name="bar"></param>
        /// <param name="commandName"></param>
        /// <param name="menu"></param>
        /// <param name="tips"></param>
        /// <param name="faceid"></param>
        /// <param name="AddInInstance"></param>
        /// <param name="ApplicationObject"></param>
        public static void AddMenuItem(CommandBar bar, string commandName, string menu, string tips, int faceid,
            AddIn AddInInstance, DTE2 ApplicationObject)
        {
            var cmds = ApplicationObject.Commands as Commands2;
            // Commands are matched by full name, which is Connect's full type name plus "." plus
            // the command name.
            string CommandFullName = typeof (Connect).FullName + "." + commandName;
            string CaptionFullName = typeof (Connect).FullName + "." + menu;
            Command command = null;
            try
            {
                if (cmds != null)
                    foreach (Command aCmd in cmds)
                    {
                        if (aCmd.Name != CommandFullName) continue;
                        command = aCmd;
                        break;
                    }
                else
                    throw new NullReferenceException("Commands");
            }
            catch (Exception ex)
            {
                // A failure during the search is only logged. The command stays null, so creation
                // is tried next.
                VsOutput.PrintToOutputWindow(ex.Message, true);
            }

            object[] cont = new object[0];
            if (command == null)
            {
                try
                {
                    if (cmds != null)
                    {
                        // The command is created as a button that is enabled and supported, with
                        // an empty set of context GUIDs.
                        command = cmds.AddNamedCommand2(AddInInstance, commandName, menu, tips, true, faceid, ref cont,
                            (int) vsCommandStatus.vsCommandStatusEnabled | (int) vsCommandStatus.vsCommandStatusSupported,
                            (int) vsCommandStatus.vsCommandStatusEnabled | (int) vsCommandStatus.vsCommandStatusSupported,
                            vsCommandControlType.vsCommandControlTypeButton);
                    }
                    else
                    {
                        throw new NullReferenceException("Commands");
                    }
                }
                catch (ArgumentException)
                {
                    // If creation throws ArgumentException, the command is looked up by ProgID
                    // plus "." plus the command name instead.
                    if (cmds != null)
                        command = cmds.Item(AddInInstance.ProgID + "." + commandName, -1);
                    else
                        throw new NullReferenceException("Commands");
                }
            }

            if (command != null)
            {
                try
                {
                    // At most one control with the same caption is deleted. The loop breaks right
                    // after the delete, because Delete changes bar.Controls while it is being
                    // enumerated.
                    foreach (CommandBarControl aCntrl in bar.Controls)
                    {
                        string currentCaptionFullName = AddInInstance.ProgID + "." + aCntrl.Caption;
                        if (string.Compare(currentCaptionFullName, CaptionFullName, StringComparison.InvariantCulture) !=
                            0) continue;
                        aCntrl.Delete(false);
                        break;
                    }

                    // Position 1 places the control first on the bar. The returned control is not
                    // used.
                    CommandBarControl commandBtnCtrl = command.AddControl(bar, 1) as CommandBarControl;
                }
                catch (Exception ex)
                {
                    VsOutput.PrintToOutputWindow(ex.ToString(), true);
                }
            }
        }


        /// <summary>
        ///     Set menus for addin.
        /// </summary>
        /// <param name="giudCmdGroup"></param>
        /// <param name="menuId"></param>
        /// <param name="CommandCaption"></param>
        /// <param name="CommandName"></param>
        /// <param name="CommandToolTip"></param>
        /// <param name="faceId"></param>
        /// <param name="ApplicationObject"></param>
        /// <param name="AddinInstance"></param>
        public static void SetUpMenus(Guid giudCmdGroup, uint menuId, string CommandCaption, string CommandName, string CommandToolTip, 
                                    int faceId, DTE2 ApplicationObject, AddIn AddinInstance)
        {
            // Removing matching controls before adding keeps one button per caption when setup
            // runs more than once. If no bar is found, nothing is changed and no error is raised.
            CommandBar commandBar = FindCommandBar(giudCmdGroup, menuId, ApplicationObject);


            if (commandBar != null)
                CleanOldCommands(commandBar, CommandCaption, AddinInstance);

            //  then add one
            if (commandBar != null)
                AddMenuItem(commandBar, CommandName, CommandCaption, CommandToolTip, faceId, AddinInstance, ApplicationObject);
        }
    }
}

/*
 * Hosts the tag editor inside a Visual Studio tool window: four tabs show external tags, memory
 * tags, read-only system tags and global connections in data grids, each bound to sources owned by
 * one TagEditorVM. InitializeEditor must run before any other member, because it creates that view
 * model and builds every grid's columns; most public methods dereference it. Button handlers and
 * the host's clipboard and undo commands route by the selected tab index (0 external, 1 memory) to
 * the view model, then call UIExternalTag or UIMemoryTag to refresh button states and the
 * tag-count label. Import paths read tags from an .L5X file or from a supplied Variable list, let
 * the user pick them in a selector dialog, rename them with GetTagNameFollowRule and merge them
 * into the external tags. The control also listens to shell selection events and to
 * project-organizer close and save events, which discard any uncommitted cell edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.CommonLibrary.Designtime.Utility;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcFileTransferLibrary;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcTagEditorPackage.VM;


namespace JALROTIX.PVcTagEditorPackage
{
    /// <summary>
    /// The control embedded in tool window frame for Tag Editor
    /// </summary>
    public partial class TagEditorControl : UserControl, IVsSelectionEvents
    {
        /// <summary>
        /// Name of the user-settings registry value that GetRegistryKey reads; when it parses to
        /// true, SetTagValue also renames a tag to match the address picked for it.
        /// </summary>
        private const string ValueNameOfSynchronizeTagName = "SynchronizeTagName";
        /// <summary>
        /// Column indexes of the external-tag grid columns shown only in Advanced mode, filled by
        /// InitExternalTagTab and walked by the display-mode link to show or hide them as a group.
        /// </summary>
        private readonly List<int> _colIndex = new List<int>(); //Advanced display mode
        /// <summary>
        /// Choices offered by the UpdateRate column's drop-down list; because that column uses
        /// DropDownList style, a user can pick only these values and cannot type another.
        /// </summary>
        private readonly string[] _predefUpdateRate = // milliseconds
        {
            "50", "100", "200", "300", "400", "500", "1000", "1500", "2000", "3000", "4000", "5000",
            "10000", "15000", "20000", "30000", "60000", "90000", "120000", "180000", "360000"
        };
        /// <summary>
        /// Shared by every tab: the grids, the update-rate text box and the undo/redo history all
        /// go through this instance, so it stays null until InitializeEditor runs.
        /// </summary>
        private TagEditorVM _viewModel;
        /// <summary>
        /// Drives both UpdateModeLabel's text and which side of the toggle in
        /// _dispModeLabel_LinkClicked is taken.
        /// </summary>
        private int _dispMode; // 0: Simple; 1: Advanced
        /// <summary>
        /// Drives Flash: its Tag holds the boxed index of the row being flashed, or null when no
        /// flash is running.
        /// </summary>
        private readonly Timer tmrRowFlash = new Timer();
        /// <summary>
        /// Counts ticks of the current flash; Flash resets it to 0 and tmrRowFlash_Tick stops the
        /// timer once it reaches 7.
        /// </summary>
        int flashCounter = 0;

        /// <summary>
        /// Builds the designer layout, then hooks shell selection events and project-organizer
        /// events; either service may be missing, in which case that hookup is just skipped.
        /// </summary>
        public TagEditorControl()
        {
            // Must run first, since every control referenced below and by the event handlers is
            // created here.
            InitializeComponent();
            //IVsSelectionEvents
            var monitorService =
                Package.GetGlobalService(typeof (SVsShellMonitorSelection)) as IVsMonitorSelection;
            if (monitorService != null)
            {
                uint cookie;
                // Registers this control as an IVsSelectionEvents sink so OnElementValueChanged
                // hears about window-frame changes; the cookie is kept only in this local.
                monitorService.AdviseSelectionEvents(this, out cookie);
            }
            //Call OnApplicationClosed and OnApplicationSaved when closed and saved.
            tmrRowFlash.Interval = 500;
            // Ticks every 500 ms, so a full seven-tick flash lasts about three and a half seconds.
            tmrRowFlash.Tick += tmrRowFlash_Tick;

            // The project-organizer service delivers application close and save notifications;
            // both route to CleanupDirtyGridData.
            IPVcPrjOrgService pVcPrjOrgService =
                Package.GetGlobalService(typeof (SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (pVcPrjOrgService != null)
            {
                var applicationClosedHandler = new EventHandler<EventArgs>(OnApplicationClosed);
                var applicationSavedHandler = new EventHandler<EventArgs>(OnApplicationSaved);
                //Subscribe application close and save event.
                pVcPrjOrgService.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationClosed,
                    applicationClosedHandler);
                // Save is treated like close: pending cell edits are cancelled, not committed, so
                // an unfinished edit is not written with the application.
                pVcPrjOrgService.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationSaved,
                    applicationSavedHandler);
            }       
        }

        /// <summary>
        /// On close nothing is saved here; only uncommitted cell edits are dropped.
        /// </summary>
        private void OnApplicationClosed(object sender, EventArgs args)
        {
            //Only cleanup dirty data when project closed, don't save it.
            CleanupDirtyGridData();
        }

        /// <summary>
        /// Same cleanup as on close; a half-typed cell value is discarded rather than included in
        /// the save.
        /// </summary>
        private void OnApplicationSaved(object sender, EventArgs args)
        {
            CleanupDirtyGridData();
        }

        /// <summary>
        /// Cleanup dirty grid data for grid.
        /// 
        /// If we click tag add button, grids add a new blank row(dirty), then
        /// we close & reopen the solution without saving, grid will have data bug.
        /// 
        /// This method will protect us from this issue.
        /// </summary>
        private void CleanupDirtyGridData()
        {
            //Only cancel if grid is dirty(data changed), or will cause issue in tag address edit.
            if (_extTagsGridView.IsCurrentCellDirty)
            {
                // CancelEdit throws away the typed value and EndEdit then leaves edit mode, so the
                // cell shows its bound value again; the IsCurrentCellDirty guard keeps a clean
                // cell, such as an address cell being edited, from being interrupted.
                _extTagsGridView.CancelEdit();
                _extTagsGridView.EndEdit();
            }
            if (_memTagsGridView.IsCurrentCellDirty)
            {
                _memTagsGridView.CancelEdit();
                _memTagsGridView.EndEdit();
            }
            if (_systemTagsGridView.IsCurrentCellDirty)
            {
                _systemTagsGridView.CancelEdit();
                _systemTagsGridView.EndEdit();
            }
            if (_globalConnsGridView.IsCurrentCellDirty)
            {
                _globalConnsGridView.CancelEdit();
                _globalConnsGridView.EndEdit();
            }
        }
        /// <summary>
        /// Window-level permission is demanded of direct callers of this override, as the base
        /// control requires.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogChar(char charCode)
        {
            // Space is never treated as a mnemonic key, so typing a space in a grid cell is not
            // swallowed by a control whose access key happens to match; any other character is
            // tried as a mnemonic first.
            if ((charCode != ' ') && ProcessMnemonic(charCode))
            {
                return true;
            }
            return base.ProcessDialogChar(charCode);
        }

        /// <summary>
        /// Returning true lets an input method editor compose text in this control, so grid cells
        /// can accept characters that need IME input.
        /// </summary>
        protected override bool CanEnableIme
        {
            get { return true; }
        }

        /// <summary>
        /// Builds the whole editor; call it before the host uses any other public member. Order
        /// matters: the view model is created before the tab initializers that bind to it, and the
        /// runtime service is initialized before the global connections that read from it.
        /// </summary>
        public void InitializeEditor()
        {
            // A new view model replaces any earlier one, so every grid below is rebound to fresh
            // sources.
            _viewModel = new TagEditorVM();
            _dispMode = 0; //Initially, Tag editor displays in Simple mode.
            UpdateModeLabel();
            InitExternalTagTab();
            InitMemoryTagTab();
            _systemTagsGridView.Columns.Clear();
            _systemTagsGridView.AutoGenerateColumns = true;
            _systemTagsGridView.ReadOnly = true;
            _systemTagsGridView.AllowUserToDeleteRows = false;
            _systemTagsGridView.AllowUserToAddRows = false;
            _systemTagsGridView.AllowUserToResizeRows = false;

            _systemTagsGridView.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            _systemTagsGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            _systemTagsGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            // Wrap mode plus AllCells autosizing makes long system-tag text grow rows and columns
            // instead of being clipped.
            _systemTagsGridView.DataSource = _viewModel.SystemTagBindingSource;

            //Init for global connections tab
            _viewModel.InitRuntimeService();
            // Loads global connection data into the view model before InitGlobalConnTab binds the
            // grid and update-rate box to it.
            _viewModel.InitGlobalConns();
            InitGlobalConnTab();

            // Selects the external tab in code; UIExternalTag is then called directly, because
            // setting the index to a value it already has does not raise SelectedIndexChanged.
            _tagTab.SelectedIndex = 0;
            // Reads the grid's XML data with false as its argument, after the data source is set.
            _systemTagsGridView.ReadXMLDataFromFile(false);
            UIExternalTag();
        }

        /// <summary>
        /// Update external tags when controller list changed.
        /// </summary>
        public void UpdateExternalTags()
        {
            // Does nothing until InitializeEditor has created the view model, so the host can call
            // this before the editor is built.
            if (_viewModel == null) return;
            _viewModel.UpdateExternalTags();
            UIExternalTag();
        }

        /// <summary>
        /// Builds the external-tag grid: five always-visible columns (Name, Type, Address,
        /// Controller, Description) and nine Advanced-only columns whose indexes are recorded in
        /// _colIndex. Column names are used as lookup keys by the formatting, dirty-state and flash
        /// handlers, so renaming a column breaks them.
        /// </summary>
        private void InitExternalTagTab()
        {
            _extTagsGridView.AllowUserToResizeRows = false;
            _extTagsGridView.Columns.Clear();
            _extTagsGridView.AutoGenerateColumns = false;
            _extTagsGridView.DataSource = _viewModel.Source;
            //
            //Display column
            //
            //Tag Name
            int colIndex;
            // Names are capped at 100 characters at entry time; the column is frozen so it stays
            // in view while scrolling horizontally.
            var nameStyle = new DataGridViewTextBoxColumn
            {
                MaxInputLength = 100,
                Name = "Name",
                HeaderText = PVcTagEditorPkgStrRes.TagName
            };
            colIndex = _extTagsGridView.Columns.Add(nameStyle);
            _extTagsGridView.Columns[colIndex].DataPropertyName = "Name";
            _extTagsGridView.Columns[colIndex].Frozen = true;

            //Tag Type
            var typeStyle = new DataGridViewComboBoxColumn
            {
                DisplayStyleForCurrentCellOnly = true,
                DataSource = _viewModel.ValidDataTypes,
                DataPropertyName = "Type",
                Name = "Type",
                HeaderText = PVcTagEditorPkgStrRes.DataType,
                SortMode = DataGridViewColumnSortMode.Automatic
            };
            colIndex = _extTagsGridView.Columns.Add(typeStyle);
            // Name and Type are both frozen, so the first two columns stay fixed on the left.
            _extTagsGridView.Columns[colIndex].Frozen = true;

            //Tag Address
            var addressStyle = new TagAddressCell();
            // Address uses a custom TagAddressCell as its template, so every cell in this column
            // is of that type.
            var addrColumn = new DataGridViewColumn(addressStyle)
            {
                Name = "Address",
                HeaderText = PVcTagEditorPkgStrRes.Address
            };
            colIndex = _extTagsGridView.Columns.Add(addrColumn);
            addrColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            _extTagsGridView.Columns[colIndex].DataPropertyName = "Address";

            //Controller
            var ctrlStyle = new DropTextBoxColumn
            {
                Name = "Controller",
                HeaderText = PVcTagEditorPkgStrRes.Controller,
                DataPropertyName = "Controller",
                DropDownStyle = ComboBoxStyle.DropDown,
                Items = _viewModel.Controllers
            };
            // Controller offers the view model's controller list as drop-down choices but, with
            // DropDown style, also accepts typed text.
            _extTagsGridView.Columns.Add(ctrlStyle);

            //Description
            var descStyle = new DataGridViewTextBoxColumn
            {
                MaxInputLength = 255,
                Name = "Description",
                HeaderText = PVcTagEditorPkgStrRes.Description
            };
            colIndex = _extTagsGridView.Columns.Add(descStyle);
            _extTagsGridView.Columns[colIndex].DataPropertyName = "Description";

            //Data entry - min - only shows in advanced display mode
            colIndex = _extTagsGridView.Columns.Add("MinValue", PVcTagEditorPkgStrRes.DataEntryMin);
            // Min and max start hidden and are added to _colIndex, so they appear only in Advanced
            // mode; _extTagsGridView_CellFormatting greys them out for Boolean and String tags.
            _extTagsGridView.Columns[colIndex].DataPropertyName = "MinValue";
            _extTagsGridView.Columns[colIndex].Visible = false;
            _colIndex.Add(colIndex);

            //Data entry - max - only shows in advanced display mode
            colIndex = _extTagsGridView.Columns.Add("MaxValue", PVcTagEditorPkgStrRes.DataEntryMax);
            _extTagsGridView.Columns[colIndex].DataPropertyName = "MaxValue";
            _extTagsGridView.Columns[colIndex].Visible = false;
            _colIndex.Add(colIndex);

            //Access type - only show in advanced display mode
            var accessStyle = new DataGridViewComboBoxColumn
            {
                DisplayStyleForCurrentCellOnly = true,
                DataSource = _viewModel.ValidAccessTypes,
                DataPropertyName = "AccessType",
                Name = "AccessType",
                HeaderText = PVcTagEditorPkgStrRes.Access
            };
            colIndex = _extTagsGridView.Columns.Add(accessStyle);
            _extTagsGridView.Columns[colIndex].Visible = false;
            _colIndex.Add(colIndex);

            //Update rate - only show in advanced display mode
            var updateRateStyle = new DropTextBoxColumn
            {
                Name = "UpdateRate",
                HeaderText = PVcTagEditorPkgStrRes.UpdateRate,
                DataPropertyName = "UpdateRate",
                DropDownStyle = ComboBoxStyle.DropDownList,
                Items = _predefUpdateRate
            };
            // AccessType above and UpdateRate here are also Advanced-only.
            colIndex = _extTagsGridView.Columns.Add(updateRateStyle);
            _extTagsGridView.Columns[colIndex].Visible = false;
            _colIndex.Add(colIndex);

            //Scaling - onle show in advanced display mode
            var scalingStyle = new StateCheckBoxGridViewCell();
            // Scaling and the four raw/scaled range columns use custom state cells and are
            // Advanced-only.
            var scalingColumn = new DataGridViewColumn(scalingStyle)
            {
                DataPropertyName = "Scaling",
                Name = "Scaling",
                HeaderText = PVcTagEditorPkgStrRes.Scaling
            };
            colIndex = _extTagsGridView.Columns.Add(scalingColumn);
            _extTagsGridView.Columns[colIndex].Visible = false;
            _colIndex.Add(colIndex);

            //Scaling - only show in advanced display mode
            var rawMinStyle = new StateTextBoxGridViewCell();
            var rawMinColumn = new DataGridViewColumn(rawMinStyle)
            {
                DataPropertyName = "RawMin",
                Name = "RawMin",
                HeaderText = PVcTagEditorPkgStrRes.RawMin
            };
            colIndex = _extTagsGridView.Columns.Add(rawMinColumn);
            _extTagsGridView.Columns[colIndex].Visible = false;
            _colIndex.Add(colIndex);

            var rawMaxStyle = new StateTextBoxGridViewCell();
            var rawMaxColumn = new DataGridViewColumn(rawMaxStyle)
            {
                DataPropertyName = "RawMax",
                Name = "RawMax",
                HeaderText = PVcTagEditorPkgStrRes.RawMax
            };
            colIndex = _extTagsGridView.Columns.Add(rawMaxColumn);
            _extTagsGridView.Columns[colIndex].Visible = false;
            _colIndex.Add(colIndex);

            var scaledMinStyle = new StateTextBoxGridViewCell();
            var scaledMinColumn = new DataGridViewColumn(scaledMinStyle)
            {
                DataPropertyName = "ScaledMin",
                Name = "ScaledMin",
                HeaderText = PVcTagEditorPkgStrRes.ScaledMin
            };
            colIndex = _extTagsGridView.Columns.Add(scaledMinColumn);
            _extTagsGridView.Columns[colIndex].Visible = false;
            _colIndex.Add(colIndex);

            var scaledMaxStyle = new StateTextBoxGridViewCell();
            var scaledMaxColumn = new DataGridViewColumn(scaledMaxStyle)
            {
                DataPropertyName = "ScaledMax",
                Name = "ScaledMax",
                HeaderText = PVcTagEditorPkgStrRes.ScaledMax
            };
            colIndex = _extTagsGridView.Columns.Add(scaledMaxColumn);
            _extTagsGridView.Columns[colIndex].Visible = false;
            _colIndex.Add(colIndex);

            //Initial sort - by name
            _extTagsGridView.Sort(_extTagsGridView.Columns[0], ListSortDirection.Ascending);
            // The initial sort on column 0 orders rows by tag name ascending before the grid reads
            // its XML data.
            _extTagsGridView.ReadXMLDataFromFile(false);

            // The import button starts hidden and is shown only when the current application's
            // platform series is PV800.
            _btnImportTag.Visible = false;
            IPVcPrjOrgService pVcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (pVcPrjOrgService != null)
            {
                PVcApplication appInfo = pVcPrjOrgService.GetCurrentApplicationInfo();
                // GetCurrentApplicationInfo's result is dereferenced directly, so the service must
                // return an application here.
                if (appInfo.Platform.Series == JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformSeriesEnum.PV800)
                {
                    _btnImportTag.Visible = true;
                }
            }
        }

        /// <summary>
        /// Finds the external tag with the given id and overwrites its address and data type; with
        /// tag-name sync enabled, it also renames the tag from the address. Only the first matching
        /// id is changed, and an unknown id changes nothing.
        /// </summary>
        public void SetTagValue(int tagId, string tagDataType, string tagAddress)
        {
            for (int i = 0; i < _viewModel.ExternalTags.Count; i++)
            {
                if (_viewModel.ExternalTags[i].GetTagId() == tagId)
                {
                    // The registry lookup runs only for a matching tag, so the setting is read at
                    // most once per call.
                    if (GetRegistryKey())
                    {
                        string strTagAddress;
                        string strTagAddressPrex = "Program:"; 
                        // Strips a leading "Program:" before the name is derived. For
                        // "Program:Main.Speed" (length 18, prefix length 8) the name source is
                        // "Main.Speed", which GetTagNameFollowRule turns into "Main_Speed"; an
                        // address that is exactly "Program:" or shorter is used whole.
                        if (tagAddress.Length <= strTagAddressPrex.Length
                            || tagAddress.Substring(0,strTagAddressPrex.Length) != strTagAddressPrex)
                        {
                            strTagAddress = tagAddress;
                        }
                        else
                        {
                            strTagAddress = tagAddress.Substring(strTagAddressPrex.Length, tagAddress.Length - strTagAddressPrex.Length);
                        }
                        // Only the name uses the stripped text; the stored address below keeps the
                        // full string, prefix included.
                        _viewModel.ExternalTags[i].Name = GetTagNameFollowRule(strTagAddress);
                    }
                    _viewModel.ExternalTags[i].Address = tagAddress;
                    _viewModel.ExternalTags[i].Type = tagDataType;
                    break;
                }
            }           
        }

        /// <summary>
        /// Reads whether tag names are synchronized with the selected address.
        /// </summary>
        private bool GetRegistryKey()
        {
            // Defaults to false when the root key or the value is missing or empty. A non-empty
            // value that is not "True" or "False" (case-insensitive) makes bool.Parse throw a
            // FormatException.
            bool isSelected = false;
            using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
            {
                if (rootKey != null)
                {
                    // The value is cast to string, so it must be stored as a string value, not a
                    // DWORD.
                    string strTagName = (string)rootKey.GetValue(ValueNameOfSynchronizeTagName);
                    if (!string.IsNullOrEmpty(strTagName))
                    {
                        isSelected = bool.Parse(strTagName);
                    }
                }
            }
            return isSelected;
        }

        /// <summary>
        /// Convert variable to variable vm.
        /// </summary>
        /// <param name="variable"></param>
        /// <returns></returns>
        private VariableVM Translate2VM(Variable variable)
        {
            // Converts one Variable tree into VariableVM nodes recursively; each node's TagName
            // and Address become a full path built from its ancestors.
            var vm = new VariableVM
            {
                TagName = variable.Address,
                DataType = variable.DataType,
                Access = ConvertAccess(variable.Access),
                Comment = variable.Comment,
                IsEnable = variable.IsEnable
            };
            Variable tmpVariable = variable;
            // Walks up the ancestors until one is null or has a blank address, prefixing each
            // ancestor's address. An ancestor whose data type contains "[" is joined with no dot;
            // otherwise a dot is used. Example: "Level" under "[2]" (type "TANK") under "Tanks"
            // (type "TANK[10]") gives "[2].Level", then "Tanks[2].Level".
            while (tmpVariable.Parent != null && !string.IsNullOrWhiteSpace(tmpVariable.Parent.Address))
            {
                if (!string.IsNullOrWhiteSpace(tmpVariable.Parent.DataType) && tmpVariable.Parent.DataType.Contains("["))
                {
                    vm.TagName = string.Format("{0}{1}", tmpVariable.Parent.Address, vm.TagName);
                }
                else
                {
                    vm.TagName = string.Format("{0}.{1}", tmpVariable.Parent.Address, vm.TagName);
                }
                tmpVariable = tmpVariable.Parent;
            }

            // Address and TagName end up equal here; ImportSelectedTags later derives a valid tag
            // name from TagName and keeps Address as is.
            vm.Address = vm.TagName;
            // A leaf, one with a null or empty Variables list, is returned without children.
            if (variable.Variables == null || variable.Variables.Count <= 0) return vm;
            foreach (Variable subVariable in variable.Variables)
            {
                // Each child builds its own full path by walking its own parents, so the parent's
                // prefix is not passed down.
                VariableVM subVM = Translate2VM(subVariable);
                if (subVM != null)
                {
                    vm.Add(subVM);
                }
            }
            return vm;
        }

        /// <summary>
        /// Import tags.
        /// </summary>
        public void ImportTags(ICollection<Variable> variables)
        {
            // Imports from an already-read list of Variables: each becomes a VariableVM tree in a
            // selector view model constructed with false, the user picks tags in a modal dialog,
            // and ImportSelectedTags merges them.
            TagSelectorVM tagSelectorVM = new TagSelectorVM(false);
            foreach (Variable variable in variables)
            {
                VariableVM variableVM = Translate2VM(variable);
                if (variableVM != null)
                {
                    tagSelectorVM.Variables.Add(variableVM);
                }
            }

            // The dialog is a WPF window; WindowInteropHelper lets it be owned by the Visual
            // Studio main window's handle so it stays on top of the IDE and is modal to it.
            TagSelectorWindow tagSelectorWindow = new TagSelectorWindow(tagSelectorVM);
            //Display as dialog window.
            var helper = new WindowInteropHelper(tagSelectorWindow);
            // If the shell or its owner handle is unavailable, the dialog is still shown, just
            // without an owner.
            var vsUIShell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (vsUIShell != null)
            {
                IntPtr hwnd;
                int hr = vsUIShell.GetDialogOwnerHwnd(out hwnd);
                if (hr == VSConstants.S_OK)
                {
                    helper.Owner = hwnd;
                }
            }
            // A false dialog result means the user cancelled, and nothing is imported.
            if (tagSelectorWindow.ShowDialog() == false)
            {
                return;
            }

            // The output window title marks this import as coming from the Micro800 path.
            ImportSelectedTags(tagSelectorVM, PVcTagEditorPkgStrRes.ImportingFromMicro800);
        }

        /// <summary>
        /// Maps a raw access string to a localized label by substring test, returning an empty
        /// string when nothing matches.
        /// </summary>
        public string ConvertAccess(String access)
        {
            // "Read/Write" must be checked first: it also contains both "Read" and "Write", and
            // would otherwise be labelled as read-only.
            if (access.Contains("Read/Write"))
            {
                return PVcTagEditorPkgStrRes.ReadWrite;
            }
            else if (access.Contains("Read"))
            {
                return PVcTagEditorPkgStrRes.Read;
            }
            else if (access.Contains("Write"))
            {
                return PVcTagEditorPkgStrRes.Write;
            }

            return String.Empty;
        }

        /// <summary>
        /// Builds the memory-tag grid: Name (frozen, 100 characters), Type, Retentive check box,
        /// InitialValue (255, not sortable) and Description (255), all bound by DataPropertyName.
        /// Unlike the external tab, it has no hidden Advanced columns.
        /// </summary>
        private void InitMemoryTagTab()
        {
            _memTagsGridView.AllowUserToResizeRows = false;
            _memTagsGridView.Columns.Clear();
            _memTagsGridView.AutoGenerateColumns = false;
            // Bound to MemoryTagBindingSource, not to a raw list, so sorting and the binding
            // source's current item apply to this grid.
            _memTagsGridView.DataSource = _viewModel.MemoryTagBindingSource;
            //
            //Display column
            //
            //Tag Name
            int colIndex;
            var nameStyle = new DataGridViewTextBoxColumn
            {
                MaxInputLength = 100,
                Name = "Name",
                HeaderText = PVcTagEditorPkgStrRes.TagName
            };
            colIndex = _memTagsGridView.Columns.Add(nameStyle);
            _memTagsGridView.Columns[colIndex].DataPropertyName = "Name";
            // Only the Name column is frozen on this tab; Type scrolls with the rest.
            _memTagsGridView.Columns[colIndex].Frozen = true;

            //Tag Type
            var typeStyle = new DataGridViewComboBoxColumn
            {
                DisplayStyleForCurrentCellOnly = true,
                DataSource = _viewModel.ValidDataTypes,
                DataPropertyName = "Type",
                Name = "Type",
                HeaderText = PVcTagEditorPkgStrRes.DataType,
                SortMode = DataGridViewColumnSortMode.Automatic
            };
            // Type and Retentive are the two columns whose edits
            // _memTagsGridView_CurrentCellDirtyStateChanged commits immediately.
            _memTagsGridView.Columns.Add(typeStyle);

            //Retentive
            var retStyle = new DataGridViewCheckBoxColumn();
            // The Retentive column is named after it is added; the dirty-state handler looks it up
            // by that name.
            colIndex = _memTagsGridView.Columns.Add(retStyle);
            _memTagsGridView.Columns[colIndex].Name = "Retentive";
            _memTagsGridView.Columns[colIndex].HeaderText = PVcTagEditorPkgStrRes.RetainedValue;
            _memTagsGridView.Columns[colIndex].DataPropertyName = "Retentive";

            //Tag Initial Value
            var InitialvalueStyle = new DataGridViewTextBoxColumn
            {
                MaxInputLength = 255,
                Name = "InitialValue",
                HeaderText = PVcTagEditorPkgStrRes.InitialValue
            };
            colIndex = _memTagsGridView.Columns.Add(InitialvalueStyle);
            _memTagsGridView.Columns[colIndex].DataPropertyName = "InitialValue";
            // Initial values cannot be used as a sort key; the column's sort mode is set after it
            // is added.
            InitialvalueStyle.SortMode = DataGridViewColumnSortMode.NotSortable;

            //Tag Comment
            var descStyle = new DataGridViewTextBoxColumn
            {
                MaxInputLength = 255,
                Name = "Description",
                HeaderText = PVcTagEditorPkgStrRes.Description
            };
            colIndex = _memTagsGridView.Columns.Add(descStyle);
            _memTagsGridView.Columns[colIndex].DataPropertyName = "Description";

            //Initial sort - by name
            _memTagsGridView.Sort(_memTagsGridView.Columns[0], ListSortDirection.Ascending);

            // Sorted by name first, then reads its XML data, following the same order as the
            // external tab.
            _memTagsGridView.ReadXMLDataFromFile(false);
        }

        /// <summary>
        /// Rebuilds the global-connection grid and the update-rate binding; it runs at start-up and
        /// again every time tab 3 is selected, so it clears existing columns and bindings first
        /// rather than stacking duplicates.
        /// </summary>
        private void InitGlobalConnTab()
        {
            // Clearing columns first lets this method run repeatedly; the tab switch calls
            // ClearAllDataBinding before it so the combo columns are already detached.
            _globalConnsGridView.Columns.Clear();
            _globalConnsGridView.AutoGenerateColumns = false;
            _globalConnsGridView.DataSource = _viewModel.GlobalConnBindingSource;
            _globalConnsGridView.AllowUserToResizeRows = false;
            //
            //Display column
            //
            //Source tag
            var srcStyle = new DataGridViewComboBoxColumn
            {
                DisplayStyleForCurrentCellOnly = true,
                DataSource = _viewModel.GlobalConnectionTags,
                DataPropertyName = "SourceTag",
                Name = "SourceTag",
                HeaderText = PVcTagEditorPkgStrRes.SourceTag,
            };
            int colIndex = _globalConnsGridView.Columns.Add(srcStyle);
            // Source and destination are combo columns choosing from the same GlobalConnectionTags
            // list; each of the three tag columns keeps at least 180 pixels.
            _globalConnsGridView.Columns[colIndex].MinimumWidth = 180;

            // SystemTag is column index 1, which the initial sort below uses to order rows by
            // system tag.
            colIndex = _globalConnsGridView.Columns.Add("SystemTag", PVcTagEditorPkgStrRes.SystemTag);
            _globalConnsGridView.Columns[colIndex].DataPropertyName = "SystemTag";
            _globalConnsGridView.Columns[colIndex].MinimumWidth = 180;

            //Destination tag
            var destStyle = new DataGridViewComboBoxColumn
            {
                DisplayStyleForCurrentCellOnly = true,
                DataSource = _viewModel.GlobalConnectionTags,
                DataPropertyName = "DestTag",
                Name = "DestTag",
                HeaderText = PVcTagEditorPkgStrRes.DestinationTag,
            };
            colIndex = _globalConnsGridView.Columns.Add(destStyle);
            _globalConnsGridView.Columns[colIndex].MinimumWidth = 180;

            //Tag Access type
            colIndex = _globalConnsGridView.Columns.Add("AccType", PVcTagEditorPkgStrRes.AccessType);
            _globalConnsGridView.Columns[colIndex].DataPropertyName = "AccessType";
            _globalConnsGridView.Columns[colIndex].MinimumWidth = 100;
            //Initial sort - system tag
            _globalConnsGridView.Sort(_globalConnsGridView.Columns[1], ListSortDirection.Ascending);

            //Show update rate
            _gcUpdateRateTBox.DataBindings.Clear();
            // Clears any error left on the text box from an earlier failed binding before
            // rebinding.
            _errorProvider.SetError(_gcUpdateRateTBox, "");
            // The text is set before binding so the box shows the current rate even before the
            // binding's first push.
            _gcUpdateRateTBox.Text = _viewModel.GlobalConnectionUpdateRate.ToString();
            // Formatting is enabled and updates happen on every property change, so each keystroke
            // is pushed to GlobalConnectionUpdateRate and its result is reported through
            // BindingComplete.
            var updRateBinding = new Binding("Text", _viewModel, "GlobalConnectionUpdateRate", true,
                DataSourceUpdateMode.OnPropertyChanged);
            _gcUpdateRateTBox.DataBindings.Add(updRateBinding);
            // A new Binding is created on each call, so this handler is attached to it only once
            // per binding.
            updRateBinding.BindingComplete +=
                binding_BindingComplete;

            _globalConnsGridView.ReadXMLDataFromFile(false);

        }
        /// <summary>
        /// Shows the binding's error text next to the update-rate box when a push fails, for
        /// example when the text does not convert to the property's type, and clears it on the next
        /// success.
        /// </summary>
        private void binding_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            if (e.BindingCompleteState != BindingCompleteState.Success)
            {
                _errorProvider.SetError(_gcUpdateRateTBox, e.ErrorText);
            }
            else
            {
                _errorProvider.SetError(_gcUpdateRateTBox, "");
            }
        }

        /// <summary>
        /// Tabs 0 and 1 show the tag-count label and refresh their buttons; tab 2 shows nothing
        /// extra; tab 3 reloads the global connections from the view model each time it is opened.
        /// </summary>
        private void _tagTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label is hidden first, so only the two tag tabs turn it back on.
            m_LabelTagCount.Visible = false;
            switch (_tagTab.SelectedIndex)
            {
                case 0:
                    m_LabelTagCount.Visible = true;
                    UIExternalTag();
                    break;
                case 1:
                    m_LabelTagCount.Visible = true;
                    UIMemoryTag();
                    break;
                case 2:
                    break;
                case 3:
                    // Detach the grid and its combo columns before InitGlobalConns refills the
                    // lists, so the old bindings are not left pointing at data that is being
                    // replaced.
                    ClearAllDataBinding();
                    _viewModel.InitGlobalConns();
                    InitGlobalConnTab();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Empties the global-connection binding source and tag list, then unbinds the combo
        /// columns and the grid itself, leaving InitGlobalConnTab to rebind them.
        /// </summary>
        private void ClearAllDataBinding()
        {
            // Both lists are cleared before the combo columns are detached; the grid and its
            // columns still refer to the same objects, which the view model reloads next.
            _viewModel.GlobalConnBindingSource.Clear();
            _viewModel.GlobalConnectionTags.Clear();
            foreach (DataGridViewColumn col in _globalConnsGridView.Columns)
            {
                if (col is DataGridViewComboBoxColumn)
                {
                    var comboCol = col as DataGridViewComboBoxColumn;
                    // Only combo columns carry a DataSource of their own; the text columns need no
                    // reset.
                    comboCol.DataSource = null;
                }
            }
            // Unbinding last drops the grid's rows; InitGlobalConnTab sets a new DataSource.
            _globalConnsGridView.DataSource = null;
        }

        /// <summary>
        /// Sets the external tab's add and delete button states from the tag count and rewrites the
        /// count label for whichever tab is selected. Add turns off only at exactly
        /// VMExtTag.KTagLimit; Delete turns off only at zero.
        /// </summary>
        private void UIExternalTag()
        {
            int rowCount = _viewModel.ExternalTags.Count;
            // An equality test, so the add button stays on at any count other than exactly the
            // limit.
            if (rowCount == VMExtTag.KTagLimit)
            {
                _btnAddETag.Enabled = false;
            }
            else
            {
                _btnAddETag.Enabled = true;
            }
            if (rowCount == 0)
            {
                _btnDeleteETag.Enabled = false;
            }
            else
            {
                _btnDeleteETag.Enabled = true;
            }
            // The label reflects the selected tab, not always the external tab, so calling this
            // while tab 1 is shown leaves the memory count on screen.
            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                m_LabelTagCount.Text = PVcTagEditorPkgStrRes.TagCount + _viewModel.ExternalTags.Count.ToString();
            }
            else if (tabIndex == 1)
            {
                m_LabelTagCount.Text = PVcTagEditorPkgStrRes.TagCount + _viewModel.MemoryTags.Count.ToString();
            }
        }

        /// <summary>
        /// Memory-tab twin of UIExternalTag; memory tags use the same VMExtTag.KTagLimit cap for
        /// the add button.
        /// </summary>
        private void UIMemoryTag()
        {
            int rowCount = _viewModel.MemoryTags.Count;
            if (rowCount == VMExtTag.KTagLimit)
            {
                _btnAddMTag.Enabled = false;
            }
            else
            {
                _btnAddMTag.Enabled = true;
            }
            if (rowCount == 0)
            {
                _btnDeleteMTag.Enabled = false;
            }
            else
            {
                _btnDeleteMTag.Enabled = true;
            }
            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                m_LabelTagCount.Text = PVcTagEditorPkgStrRes.TagCount + _viewModel.ExternalTags.Count.ToString();
            }
            else if (tabIndex == 1)
            {
                m_LabelTagCount.Text = PVcTagEditorPkgStrRes.TagCount + _viewModel.MemoryTags.Count.ToString();
            }
        }
        /// <summary>
        /// Event handler for [Add Tag] button clicked.
        /// </summary>
        private void _btnAdd_Click(object sender, EventArgs e)
        {
            // The view model appends the new tag; the refresh then updates the button states and
            // the count label.
            _viewModel.AddVMExtTag();
            UIExternalTag();
        }

        /// <summary>
        /// Add external tag.
        /// </summary>
        /// <param name="strTagName">The name of the tag adde.</param>
        public void AddExternalTag(out string strTagName)
        {
            // For callers outside the control: adds one external tag and reports its name.
            strTagName = string.Empty;
            _viewModel.AddVMExtTag();
            UIExternalTag();
            // Reads the last element of ExternalTags, relying on AddVMExtTag placing the new tag
            // at the end of that collection.
            strTagName = _viewModel.ExternalTags[_viewModel.ExternalTags.Count - 1].Name;
        }
        /// <summary>
        /// Event handler for [Delete Tag] button clicked.
        /// </summary>
        private void _btnDelete_Click(object sender, EventArgs e)
        {
            // DeleteSelectedExtTags already refreshes the UI; the second refresh here is repeated
            // work with no further effect.
            DeleteSelectedExtTags();
            UIExternalTag();
        }

        /// <summary>
        /// delete selected tags
        /// </summary>
        private void DeleteSelectedExtTags()
        {
            // The bound tag objects are gathered into a list before deletion, because removing
            // rows changes SelectedRows while it is being read. With no rows selected, an empty
            // list is passed on.
            var selectedTags = new List<VMExtTag>();
            DataGridViewSelectedRowCollection dgvRows = _extTagsGridView.SelectedRows;
            for (int i = 0; i < dgvRows.Count; i++)
            {
                DataGridViewRow gridViewRow = dgvRows[i];
                var externalTag = (VMExtTag)gridViewRow.DataBoundItem;
                selectedTags.Add(externalTag);
            }
            // The view model does the removal as a single operation, which the "ExternalTag" undo
            // history can reverse.
            _viewModel.DeleteVMExtTag(selectedTags);
            UIExternalTag();
        }

        /// <summary>
        /// get undo status
        /// </summary>
        public bool CanUndo()
        {
            // Undo and redo apply only to tab 0 ("ExternalTag") and tab 1 ("MemoryTag"); the
            // system and global connection tabs always report false.
            bool ret = false;
            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                ret = _viewModel.CanUndo("ExternalTag");
            }
            else if (tabIndex == 1)
            {
                ret = _viewModel.CanUndo("MemoryTag");
            }
            return ret;
        }
        /// <summary>
        /// undo
        /// </summary>
        public void Undo()
        {
            // Uses the same tab-to-history mapping as CanUndo; other tabs do nothing.
            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                _viewModel.Undo("ExternalTag");
                UIExternalTag();
            }
            else if (tabIndex == 1)
            {
                _viewModel.Undo("MemoryTag");
                UIMemoryTag();
            }
        }
        /// <summary>
        /// get redo status
        /// </summary>
        public bool CanRedo()
        {
            bool ret = false;
            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                ret = _viewModel.CanRedo("ExternalTag");
            }
            else if (tabIndex == 1)
            {
                ret = _viewModel.CanRedo("MemoryTag");
            }
            return ret;
        }
        /// <summary>
        /// redo
        /// </summary>
        public void Redo()
        {
            // Same mapping as Undo, replaying the next step of the selected tab's history.
            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                _viewModel.Redo("ExternalTag");
                UIExternalTag();
            }
            else if (tabIndex == 1)
            {
                _viewModel.Redo("MemoryTag");
                UIMemoryTag();
            }
        }
        /// <summary>
        /// Undo last tag operation(add / delete tag) (External Tag)
        /// </summary>
        private void _btnUndoETag_Click(object sender, EventArgs e)
        {
            // The external tab's own undo button always targets the "ExternalTag" history,
            // whichever tab is selected.
            _viewModel.Undo("ExternalTag");
            UIExternalTag();
        }

        /// <summary>
        /// Redo last tag operation(add / delete tag) (External Tag)
        /// </summary>
        private void _btnRedoETag_Click(object sender, EventArgs e)
        {
            _viewModel.Redo("ExternalTag");
            UIExternalTag();
        }

        /// <summary>
        /// Selects every row of the external or memory grid; the other two tabs are left untouched.
        /// </summary>
        public void SelectAll()
        {
            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                _extTagsGridView.SelectAll();
            }
            else if (tabIndex == 1)
            {
                _memTagsGridView.SelectAll();
            }
        }
        /// <summary>
        /// Combo box and check-box edits are committed as soon as the value changes instead of
        /// waiting for the cell to lose focus. A Type change must reach the bound tag at once
        /// because _extTagsGridView_CellFormatting reads the Type cell to lock or unlock MinValue
        /// and MaxValue.
        /// </summary>
        private void _extTagsGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCell cell = _extTagsGridView.CurrentCell;
            // Other columns keep normal commit-on-leave behaviour, so text typing is not committed
            // key by key.
            if (_extTagsGridView.Columns[cell.ColumnIndex].Name == "Type"
                || _extTagsGridView.Columns[cell.ColumnIndex].Name == "Scaling")
            {
                if (_extTagsGridView.IsCurrentCellDirty)
                {
                    _extTagsGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }
        /// <summary>
        /// Memory-tab twin: Type and Retentive changes are pushed to the bound tag immediately.
        /// </summary>
        private void _memTagsGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCell cell = _memTagsGridView.CurrentCell;
            if (_memTagsGridView.Columns[cell.ColumnIndex].Name == "Type"
                || _memTagsGridView.Columns[cell.ColumnIndex].Name == "Retentive")
            {
                if (_memTagsGridView.IsCurrentCellDirty)
                {
                    _memTagsGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }
        /// <summary>
        /// Memory-tab add; the button refresh disables it when MemoryTags.Count reaches the limit
        /// exactly.
        /// </summary>
        private void _btnAddMTag_Click(object sender, EventArgs e)
        {
            _viewModel.AddVMMemTag();
            UIMemoryTag();
        }

        /// <summary>
        /// DeleteSelectedMemTags refreshes the UI as well, so the second call repeats it with no
        /// added effect.
        /// </summary>
        private void _btnDeleteMTag_Click(object sender, EventArgs e)
        {
            DeleteSelectedMemTags();
            UIMemoryTag();
        }

        /// <summary>
        /// Collects the bound memory tags of all selected rows before asking the view model to
        /// delete them as one undoable step.
        /// </summary>
        private void DeleteSelectedMemTags()
        {
            var selectedTags = new List<VMMemTag>();
            DataGridViewSelectedRowCollection dgvRows = _memTagsGridView.SelectedRows;
            for (int i = 0; i < dgvRows.Count; i++)
            {
                DataGridViewRow gridViewRow = dgvRows[i];
                var memoryTag = (VMMemTag)gridViewRow.DataBoundItem;
                selectedTags.Add(memoryTag);
            }
            _viewModel.DeleteVMMemTag(selectedTags);
            UIMemoryTag();
        }

        /// <summary>
        /// Undo last tag operation(add / delete tag) (Memory Tag)
        /// </summary>
        private void _btnUndoMTag_Click(object sender, EventArgs e)
        {
            // Memory-tab undo button; always uses the "MemoryTag" history.
            _viewModel.Undo("MemoryTag");
            UIMemoryTag();
        }

        /// <summary>
        /// Redo last tag operation(add / delete tag)(Memory Tag)
        /// </summary>
        private void _btnRedoMTag_Click(object sender, EventArgs e)
        {
            _viewModel.Redo("MemoryTag");
            UIMemoryTag();
        }

        /// <summary>
        /// Event handler for grid rows added.
        /// </summary>
        private void _globalConnsGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Locks one tag column per row depending on its access type: Read locks SourceTag,
            // Write locks DestTag, and anything else (Read/Write) leaves both editable. A locked
            // cell is greyed; an unlocked one takes the AccType cell's back color.
            for (int i = 0; i < e.RowCount; i++)
            {
                DataGridViewRow row = _globalConnsGridView.Rows[e.RowIndex + i];
                // Applies only to rows that have all four columns; rows added while columns are
                // being rebuilt are skipped.
                if (row.Cells.Count == 4)
                {
                    string accType = (string)row.Cells["AccType"].Value;
                    // The AccType cell's own color is the reference used to restore an editable
                    // tag cell, so an unlocked cell matches the row's normal look.
                    Color discolor = row.Cells["AccType"].Style.BackColor;
                    // Compares against the localized Read and Write labels, so the AccessType
                    // values shown in the grid must use the same resource strings.
                    if (accType == PVcTagEditorPkgStrRes.Read)
                    {
                        row.Cells["SourceTag"].ReadOnly = true;
                        row.Cells["SourceTag"].Style.BackColor = Color.LightGray;
                        row.Cells["DestTag"].ReadOnly = false;
                        row.Cells["DestTag"].Style.BackColor = discolor;
                    }
                    else if (accType == PVcTagEditorPkgStrRes.Write)
                    {
                        row.Cells["DestTag"].ReadOnly = true;
                        row.Cells["DestTag"].Style.BackColor = Color.LightGray;
                        row.Cells["SourceTag"].ReadOnly = false;
                        row.Cells["SourceTag"].Style.BackColor = discolor;
                    }
                    else //Read/Write
                    {
                        row.Cells["DestTag"].ReadOnly = false;
                        row.Cells["DestTag"].Style.BackColor = discolor;
                        row.Cells["SourceTag"].ReadOnly = false;
                        row.Cells["SourceTag"].Style.BackColor = discolor;
                    }
                }
            }
        }
        /// <summary>
        /// Inform the tab status to mainFrame
        /// </summary>
        public bool CanCut()
        {
            // Cut is enabled under exactly the same conditions as copy.
            return CanCopy();
        }
        /// <summary>
        /// Inform the tab status to mainFrame
        /// </summary>
        public bool CanCopy()
        {
            // Only the two tag tabs support copying. While a cell is in text edit, copy needs
            // selected text; otherwise it needs at least one selected row.
            bool ret = false;
            int tabIndex = _tagTab.SelectedIndex;
            DataGridView dgv = null;
            if (tabIndex == 0)
            {
                dgv = _extTagsGridView;
            }
            else if (tabIndex == 1)
            {
                dgv = _memTagsGridView;
            }

            if (dgv != null)
            {
                // A non-text editor, such as an open combo box, does not count as a text edit, so
                // the row selection decides.
                var edit = dgv.EditingControl as TextBox;
                if (edit != null)
                {
                    if (edit.SelectionLength > 0)
                    {
                        ret = true;
                    }
                }
                else
                {
                    if (dgv.SelectedRows.Count > 0)
                    {
                        ret = true;
                    }
                }
            }

            return ret;
        }
        public bool CanPaste()
        {
            bool ret = false;
            bool isTextExist = false;
            int tabIndex = _tagTab.SelectedIndex;
            // Paste is allowed when the clipboard holds any non-empty text, or holds this editor's
            // tag format for the selected tab. A text edit in progress with text available also
            // allows it.
            IDataObject data = Clipboard.GetDataObject(); //Error: After context menu opened, can't get IDataObject any more  
            string buffer = "";
            if (data != null && data.GetDataPresent(DataFormats.Text))
            {
                buffer = (string)data.GetData(DataFormats.Text);
            }
            if (buffer.Length > 0)
            {
                isTextExist = true;
            }
            //Paste: get converted tags 
            if (tabIndex == 0)
            {
                var edit = _extTagsGridView.EditingControl as TextBox;
                // The non-short-circuit operators here evaluate both sides; each tab accepts its
                // own tag format or plain text.
                if ((edit != null) & isTextExist)
                {
                    ret = true;
                }
else if (data != null && data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_EXTERNAL_TAG_FORMAT)
                    | isTextExist)
                {
                    ret = true;
                }
            }
            else if (tabIndex == 1)
            {
                var edit = _memTagsGridView.EditingControl as TextBox;
                if ((edit != null) & isTextExist)
                {
                    ret = true;
                }
                else if (data != null && data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_MEMORY_TAG_FORMAT)
                    | isTextExist)
                {
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Deletion is possible when the active text editor has a selection, or, outside edit mode,
        /// when rows are selected; other tabs return false.
        /// </summary>
        public bool CanDelete()
        {
            bool ret = false;
            int tabIndex = _tagTab.SelectedIndex;
            DataGridView dgv = null;
            if (tabIndex == 0)
            {
                dgv = _extTagsGridView;
            }
            else if (tabIndex == 1)
            {
                dgv = _memTagsGridView;
            }

            if (dgv != null)
            {
                var edit = dgv.EditingControl as TextBox;
                if (edit != null)
                {
                    ret = edit.SelectionLength > 0;
                }
                else
                {
                    ret = dgv.SelectedRows.Count > 0;
                }
            }
            return ret;
        }
        /// <summary>
        /// Cut is a copy followed by a delete: in a text edit it cuts the selected text, otherwise
        /// it copies the selected rows to the clipboard and then deletes those tags.
        /// </summary>
        public void Cut()
        {
            if (!CanCut()) return;

            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                var edit = _extTagsGridView.EditingControl as TextBox;
                if (edit != null)
                {
                    edit.Cut();
                }
                else
                {
                    // Copy must happen before the delete, because the copy reads the selected rows
                    // that the delete removes.
                    CopyExtTagsToClipboard();
                    DeleteSelectedExtTags();
                }
            }
            else if (tabIndex == 1)
            {
                var edit = _memTagsGridView.EditingControl as TextBox;
                if (edit != null)
                {
                    edit.Cut();
                }
                else
                {
                    CopyMemTagsToClipboard();
                    DeleteSelectedMemTags();
                }
            }
        }

        /// <summary>
        /// In a text edit the editing box copies its own selection; otherwise the selected tag rows
        /// are copied in both the tag format and tab-separated text.
        /// </summary>
        public void Copy()
        {
            if (!CanCopy()) return;

            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                var edit = _extTagsGridView.EditingControl as TextBox;
                if (edit != null)
                {
                    edit.Copy();
                }
                else
                {
                    CopyExtTagsToClipboard();
                }
            }
            else if (tabIndex == 1)
            {
                var edit = _memTagsGridView.EditingControl as TextBox;
                if (edit != null)
                {
                    edit.Copy();
                }
                else
                {
                    CopyMemTagsToClipboard();
                }
            }
        }

        /// <summary>
        /// Pastes either into the text being edited or as whole tags. The tag format is preferred
        /// over plain text; plain text is parsed into fields and converted by the view model.
        /// </summary>
        public void Paste()
        {
            if (!CanPaste()) return;

            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                var edit = _extTagsGridView.EditingControl as TextBox;
                if (edit != null)
                {
                    edit.Paste();
                }
                else
                {
                    List<ExternalTag> extTagList;
                    IDataObject data = Clipboard.GetDataObject();
                    // Memory tags on the clipboard are never pasted onto the external tab, even
                    // though their text form is also present.
                    if (data != null && data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_MEMORY_TAG_FORMAT))
                    {
                        return;
                    }
                    if (data != null && data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_EXTERNAL_TAG_FORMAT))
                    {
                        GetExtTagsFromClipboard(out extTagList);
                        if (extTagList != null)
                        {
                            var vmExtTags = new List<VMExtTag>();
                            foreach (ExternalTag et in extTagList)
                            {
                                VMExtTag vmExtTag = _viewModel.ConvertToVMExtTag(et);
                                vmExtTags.Add(vmExtTag);
                            }
                            _viewModel.AddVMExtTags(vmExtTags);
                        }
                    }
                    else if (data != null && data.GetDataPresent(DataFormats.Text))
                    {
                        string buffer = (string)data.GetData(DataFormats.Text);
                        if (buffer.Length > 0)
                        {
                            // Each text line becomes one record of tab-separated fields;
                            // ConvertToRawExtTags turns the records into tags, and an empty result
                            // ends the paste with no change.
                            List<List<string>> records = GetRecordsFromClipboard(buffer);
                            List<VMExtTag> convertedTags = _viewModel.ConvertToRawExtTags(records);
                            var replacedExtTags = new List<int>();
                            if (convertedTags.Count == 0) return;
                            // The replacement writes the indexes of affected rows into
                            // replacedExtTags, and true is passed as the replace-same-name flag;
                            // the loop then selects those rows so the user sees what was pasted.
                            _viewModel.ReplaceVMExtTags(null, convertedTags, replacedExtTags, true);
                            _extTagsGridView.ClearSelection();
                            for (int i = 0; i < replacedExtTags.Count; i++)
                            {
                                int rowIndex = replacedExtTags[i];
                                _extTagsGridView.Rows[rowIndex].Selected = true;
                            }
                        }
                    }

                    UIExternalTag();
                }
            }
            else if (tabIndex == 1)
            {
                var edit = _memTagsGridView.EditingControl as TextBox;
                if (edit != null)
                {
                    edit.Paste();
                }
                else
                {
                    List<MemoryTag> memTagList;
                    IDataObject data = Clipboard.GetDataObject();
                    // Mirror of the external case: external tags on the clipboard are never pasted
                    // onto the memory tab.
                    if (data != null && data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_EXTERNAL_TAG_FORMAT))
                    {
                        return;
                    }
                    if (data != null && data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_MEMORY_TAG_FORMAT))
                    {
                        GetMemTagsFromClipboard(out memTagList);
                        if (memTagList != null)
                        {
                            var vmMemTags = new List<VMMemTag>();
                            foreach (MemoryTag mt in memTagList)
                            {
                                VMMemTag vmMemTag = _viewModel.ConvertToVMMemTag(mt);
                                vmMemTags.Add(vmMemTag);
                            }
                            _viewModel.AddVMMemTags(vmMemTags);
                        }
                    }
                    else if (data != null && data.GetDataPresent(DataFormats.Text))
                    {
                        string buffer = (string)data.GetData(DataFormats.Text);
                        if (buffer.Length > 0)
                        {
                            List<List<string>> records = GetRecordsFromClipboard(buffer);
                            List<VMMemTag> convertedTags = _viewModel.ConvertToRawMemTags(records);
                            var replacedExtTags = new List<int>();
                            if (convertedTags.Count == 0) return;
                            // ReplaceVMMemTags fills the list with affected row indexes, which are
                            // then selected in the memory grid.
                            _viewModel.ReplaceVMMemTags(convertedTags, replacedExtTags);
                            _memTagsGridView.ClearSelection();
                            for (int i = 0; i < replacedExtTags.Count; i++)
                            {
                                int rowIndex = replacedExtTags[i];
                                _memTagsGridView.Rows[rowIndex].Selected = true;
                            }
                        }
                    }
                    UIMemoryTag();
                }
            }
        }

        public void Delete()
        {
            int tabIndex = _tagTab.SelectedIndex;
            if (tabIndex == 0)
            {
                var edit = _extTagsGridView.EditingControl as TextBox;
                if (edit != null)
                {
                    // Removes the selected text and leaves the caret where the selection began:
                    // for "Tank01" with start 4 and length 2 the box becomes "Tank" with the caret
                    // at 4.
                    int selStart = edit.SelectionStart;
                    edit.Text = edit.Text.Remove(edit.SelectionStart, edit.SelectionLength);
                    edit.Select(selStart, 0);
                }
                else
                {
                    DeleteSelectedExtTags();
                    UIExternalTag();
                }
            }
            else if (tabIndex == 1)
            {
                var edit = _memTagsGridView.EditingControl as TextBox;
                if (edit != null)
                {
                    int selStart = edit.SelectionStart;
                    edit.Text = edit.Text.Remove(edit.SelectionStart, edit.SelectionLength);
                    edit.Select(selStart, 0);
                }
                else
                {
                    DeleteSelectedMemTags();
                    UIMemoryTag();
                }
            }
        }

        /// <summary>
        /// Places the selected external tags on the clipboard in two forms: as a list of
        /// ExternalTag in the editor's own format, for exact tag paste, and as tab-separated lines
        /// for other applications and for text paste.
        /// </summary>
        private void CopyExtTagsToClipboard()
        {
            var rowsBeingCopied = new StringBuilder();
            var dataObject = new DataObject();
            var extTagArray = new VMExtTag[_extTagsGridView.SelectedRows.Count];
            var pvcTags = new List<ExternalTag>();
            int nbrSelected = _extTagsGridView.SelectedRows.Count;
            for (int j = 0; j < nbrSelected; j++)
            {
                // SelectedRows is read from its last entry to its first, and rows whose bound item
                // is not a VMExtTag are skipped.
                extTagArray[j] = _extTagsGridView.SelectedRows[(nbrSelected - 1) - j].DataBoundItem as VMExtTag;
                if (extTagArray[j] != null)
                {
                    string dataFromRow = extTagArray[j].ToTabbedString();
                    rowsBeingCopied.Append(dataFromRow);
                    rowsBeingCopied.Append("\n");
                    ExternalTag externalTag = _viewModel.ConvertToExternalTag(extTagArray[j]);
                    pvcTags.Add(externalTag);
                }
            }
            // Drops the final "\n", so the text has separators only between rows.
            rowsBeingCopied.Remove(rowsBeingCopied.Length - 1, 1);
            dataObject.SetData(PVcClipBoardFormats.PVC_CBF_EXTERNAL_TAG_FORMAT, false, pvcTags);
            dataObject.SetText(rowsBeingCopied.ToString());
            // Passing true asks the clipboard to keep the data after this application exits.
            Clipboard.SetDataObject(dataObject, true);
        }

        /// <summary>
        /// Returns the external-tag list stored by CopyExtTagsToClipboard, or null when that format
        /// is absent or holds another type.
        /// </summary>
        private void GetExtTagsFromClipboard(out List<ExternalTag> extTagList)
        {
            extTagList = null;
            IDataObject data = Clipboard.GetDataObject();
            if (data != null && data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_EXTERNAL_TAG_FORMAT))
            {
                extTagList =
                    data.GetData(PVcClipBoardFormats.PVC_CBF_EXTERNAL_TAG_FORMAT)
                    as List<ExternalTag>;
            }
        }

        /// <summary>
        /// Memory-tab twin of CopyExtTagsToClipboard, storing MemoryTag objects in the memory
        /// format plus the same tab-separated text.
        /// </summary>
        private void CopyMemTagsToClipboard()
        {
            var rowsBeingCopied = new StringBuilder();
            var dataObject = new DataObject();
            var memTagArray = new VMMemTag[_memTagsGridView.SelectedRows.Count];
            var pvcTags = new List<MemoryTag>();
            int nbrSelected = _memTagsGridView.SelectedRows.Count;
            for (int j = 0; j < nbrSelected; j++)
            {
                memTagArray[j] = _memTagsGridView.SelectedRows[(nbrSelected - 1) - j].DataBoundItem as VMMemTag;
                if (memTagArray[j] != null)
                {
                    string dataFromRow = memTagArray[j].ToTabbedString();
                    rowsBeingCopied.Append(dataFromRow);
                    rowsBeingCopied.Append("\n");
                    MemoryTag memTag = _viewModel.ConvertToMemoryTag(memTagArray[j]);
                    pvcTags.Add(memTag);
                }
            }
            rowsBeingCopied.Remove(rowsBeingCopied.Length - 1, 1);
            dataObject.SetData(PVcClipBoardFormats.PVC_CBF_MEMORY_TAG_FORMAT, false, pvcTags);
            dataObject.SetText(rowsBeingCopied.ToString());
            Clipboard.SetDataObject(dataObject, true);
        }

        /// <summary>
        /// Returns the stored memory-tag list, or null when the format is absent or its data is not
        /// a List of MemoryTag.
        /// </summary>
        private void GetMemTagsFromClipboard(out List<MemoryTag> memTagList)
        {
            memTagList = null;
            IDataObject data = Clipboard.GetDataObject();
            if (data != null && data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_MEMORY_TAG_FORMAT))
            {
                memTagList =
                    data.GetData(PVcClipBoardFormats.PVC_CBF_MEMORY_TAG_FORMAT)
                    as List<MemoryTag>;
            }
        }

        ///<summary>Parse tab-delimited lines from the input buffer into a list of field lists.</summary>
        private List<List<string>> GetRecordsFromClipboard(string buffer)
        {
            // Splits on tabs into fields and on "\n" into records, skipping "\r" and handling
            // double-quoted fields with "" as an escaped quote. Example: "A\tB\n\t\nC" gives
            // [A,B], skips the all-empty record, and ends with [C].
            var result = new List<List<string>>();
            var aRecord = new List<String>();
            StringBuilder aField = new StringBuilder();

            int nPos = 0;
            int nLength = buffer.Length;
            // An empty buffer yields an empty list.
            if (nLength == 0)   // add in to catch blank lines
                return result;

            // Inside quotes, tabs and newlines are kept as field text instead of splitting.
            bool inQuotes = false;
            for (; nPos < nLength; nPos++)
            {
                char c = buffer[nPos];
                if (inQuotes) // If we're in the middle of a quoted phrase,
                {
                    // A quote inside quotes either closes the field or, when doubled, stands for
                    // one literal quote: "x""y" yields x"y.
                    if (c == '\"')  // add phrase to result when end quote is found.
                    {
                        // A closing quote that is the buffer's last character ends the loop; the
                        // field is then added by the closing step below.
                        if (nPos + 1 == nLength)
                            break;
                        char n = buffer[nPos + 1];
                        // Skips the second quote of the pair by advancing nPos an extra step.
                        if (n == '\"') // If next character is also quote, add single quote to result
                        {
                            aField.Append('\"');
                            nPos++;
                        }
                        else
                            inQuotes = false; // If it's not, then we're out of the quote
                    }
                    else // add any character encountered.
                        aField.Append(c);
                }
                else if (c == '\"') // found open quote marker
                {
                    inQuotes = true;
                }
                else if (c == '\t') // found tab, end of field
                {
                    aRecord.Add(aField.ToString()); // add field to record
                    aField = new StringBuilder();
                }
                else if (c == '\r')
                {
                    // Skip carriage returns.
                    // According to specification, carriage returns should always have line feeds
                    // However, Excel 2002 does not adhere to that rule, and will paste tab-delimited records with
                    //  carriage returns and no line feeds. This handles this issue.
                }
                else if (c == '\n')
                {
                    // Add complete records to the list,  Note: This code will ignore empty lines.
                    aRecord.Add(aField.ToString());
                    // Records whose fields are all empty, such as a blank line, are dropped.
                    if (!IsEmptyFields(aRecord))
                        result.Add(aRecord);
                    aField = new StringBuilder();
                    aRecord = new List<String>();
                }
                else
                    aField.Append(c);
            }
            // The last line has no trailing "\n", so its record is added here, but only when its
            // final field has text; a last line ending in a tab is not added.
            if (aField.Length > 0) // Add closing field and record
            {
                aRecord.Add(aField.ToString());
                result.Add(aRecord);
            }
            return result;
        }

        //Check record is empty or not.
        private bool IsEmptyFields(List<String> fields)
        {
            // True for a record with no fields or with only zero-length fields.
            bool isEmpty = true;
            if (fields.Count != 0)
            {
                foreach (string field in fields)
                {
                    if (field.Length > 0)
                    {
                        isEmpty = false;
                        break;
                    }
                }
            }
            return isEmpty;
        }

        /// <summary>
        /// The link names the mode a click switches to: in Advanced it offers "&lt;&lt; Typical",
        /// in Simple "Advanced &gt;&gt;".
        /// </summary>
        private void UpdateModeLabel()
        {
            if (_dispMode == 1) // currently, Advanced
            {
                _dispModeLabel.Text = "<< " + PVcTagEditorPkgStrRes.Typical;
            }
            else
            {
                _dispModeLabel.Text = PVcTagEditorPkgStrRes.Advanced + " >>";
            }
        }

        /// <summary>
        /// DESC:  Toggle the display mode.
        /// </summary>
        /// 
        private void _dispModeLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Flips between Simple (0) and Advanced (1), updates the link text, then shows or
            // hides every column listed in _colIndex.
            if (_dispMode == 0) //current Simple
            {
                _dispMode = 1;
            }
            else //current Advanced
            {
                _dispMode = 0;
            }
            UpdateModeLabel();
            // Only the nine columns recorded during InitExternalTagTab change visibility; the five
            // basic columns always stay visible.
            if (_dispMode == 0)
            {
                foreach (int index in _colIndex)
                {
                    _extTagsGridView.Columns[index].Visible = false;
                }
            }
            else
            {
                foreach (int index in _colIndex)
                {
                    _extTagsGridView.Columns[index].Visible = true;
                }
            }
        }

        /// <summary>
        /// MinValue and MaxValue make no sense for Boolean or String tags, so for those rows the
        /// cells are locked, greyed and shown blank; for other types they are unlocked and the
        /// default color is restored.
        /// </summary>
        private void _extTagsGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int rIndex = e.RowIndex;
            int cIndex = e.ColumnIndex;
            if (rIndex >= 0 && cIndex >= 0)
            {
                string colName = _extTagsGridView.Columns[cIndex].Name;
                if (colName == "MinValue" || colName == "MaxValue")
                {
                    DataGridViewCell cell = _extTagsGridView.Rows[rIndex].Cells[cIndex];
                    var dataTypeDesc = (string)_extTagsGridView.Rows[rIndex].Cells["Type"].Value;
                    // The row's Type cell holds a description string that DataTypes.FromDesc maps
                    // back to a DataType; this reads the committed value, which the dirty-state
                    // handler keeps current.
                    if (DataTypes.FromDesc(dataTypeDesc) == DataType.Boolean
                        || DataTypes.FromDesc(dataTypeDesc) == DataType.String)
                    {
                        cell.ReadOnly = true;
                        cell.Style.BackColor = Color.LightGray;
                        e.Value = string.Empty;
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        cell.ReadOnly = false;
                        cell.Style.BackColor = Color.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the description text as a tooltip on each Description cell, so long text can be
        /// read on hover.
        /// </summary>
        private void _systemTagsGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            //show tooltip on cell because inital don't want in view model
            if (_systemTagsGridView.Columns["Description"] == null)
                return;
            // Cells with a null value get no tooltip.
            if (e.ColumnIndex == _systemTagsGridView.Columns["Description"].Index && e.Value != null)
            {
                DataGridViewCell cell = _systemTagsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                cell.ToolTipText = cell.Value as string;
            }
        }

        /// <summary>
        /// Each tab page repaints completely on resize.
        /// </summary>
        private void _tabPageGCon_Resize(object sender, EventArgs e)
        {
            _tabPageGCon.Refresh();
        }

        private void _tabPageSystem_Resize(object sender, EventArgs e)
        {
            _tabPageSystem.Refresh();
        }

        private void _tabPageMemory_Resize(object sender, EventArgs e)
        {
            _tabPageMemory.Refresh();
        }

        private void _tabPageExternal_Resize(object sender, EventArgs e)
        {
            _tabPageExternal.Refresh();
        }

        /// <summary>
        /// Each tick toggles the row between white and red. A row with no color set (Color.Empty)
        /// turns white on the first tick; after the seventh tick the timer stops and the row is
        /// forced back to white.
        /// </summary>
        private void tmrRowFlash_Tick(object sender, EventArgs e)
        {
            flashCounter++;
            // Tag is set by Flash before Start and cleared only when the flash ends.
            var rowIndex = (int)tmrRowFlash.Tag;
            if (_extTagsGridView.Rows[rowIndex].DefaultCellStyle.BackColor == Color.White)
            {
                _extTagsGridView.Rows[rowIndex].DefaultCellStyle.BackColor = Color.Red;

            }
            else
            {
                _extTagsGridView.Rows[rowIndex].DefaultCellStyle.BackColor = Color.White;
            }
            // Seven ticks at 500 ms, about 3.5 seconds; clearing Tag marks that no flash is
            // running, so the next Flash call does not try to reset this row.
            if (flashCounter >= 7)
            {
                tmrRowFlash.Tag = null;
                tmrRowFlash.Stop();
                _extTagsGridView.Rows[rowIndex].DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Flashes the external-grid row whose Name cell equals tagName under the current culture,
        /// first clearing the selection and stopping any earlier flash.
        /// </summary>
        public void Flash(string tagName)
        {
            flashCounter = 0;
            _extTagsGridView.ClearSelection();
            // An unfinished earlier flash is stopped and its row reset to white so two rows never
            // flash at once.
            if (tmrRowFlash.Tag != null)
            {
                int prevRowIndex = (int)tmrRowFlash.Tag;
                tmrRowFlash.Stop();
                _extTagsGridView.Rows[prevRowIndex].DefaultCellStyle.BackColor = Color.White;
                tmrRowFlash.Tag = null;
            }
            // The search stops at the first match; if no row matches, currentRowIndex keeps its
            // starting value of 0.
            int currentRowIndex = 0;
            for (int i = 0; i < _extTagsGridView.RowCount; i++)
            {
                var name = (string)_extTagsGridView.Rows[i].Cells["Name"].Value;
                if (string.Equals(tagName, name, StringComparison.CurrentCulture))
                {
                    currentRowIndex = i;
                    break;
                }
            }
            tmrRowFlash.Tag = currentRowIndex;
            tmrRowFlash.Start();
        }

        /// <summary>
        /// Get current external tags.
        /// </summary>
        public void GetExternalTags(out List<VMExtTag> extTags)
        {
            // Returns the external tags in a new list, so adding or removing entries in it leaves
            // the view model's collection unchanged.
            var extTagArray = new VMExtTag[_viewModel.ExternalTags.Count];
            _viewModel.ExternalTags.CopyTo(extTagArray, 0);
            extTags = new List<VMExtTag>(extTagArray);
        }

        /// <summary>
        /// Get current memory tags.
        /// </summary>
        public void GetMemoryTags(out List<VMMemTag> extTags)
        {
            // Memory tags are read from the binding source, so the list follows the binding
            // source's current ordering.
            var extTagArray = new VMMemTag[_viewModel.MemoryTagBindingSource.Count];
            _viewModel.MemoryTagBindingSource.CopyTo(extTagArray, 0);
            extTags = new List<VMMemTag>(extTagArray);
        }

        /// <summary>
        /// Global connections are likewise taken from their binding source into a new list.
        /// </summary>
        public void GetGlobalTags(out List<VMGlobalConn> globalTags)
        {
            var globalConnTagArray = new VMGlobalConn[_viewModel.GlobalConnBindingSource.Count];
            _viewModel.GlobalConnBindingSource.CopyTo(globalConnTagArray, 0);
            globalTags = new List<VMGlobalConn>(globalConnTagArray);
        }

        /// <summary>
        /// Selects the first row whose bound tag has exactly this name and reports its index to the
        /// view model; other selected rows stay selected, and no match changes nothing.
        /// </summary>
        public void HighLightExternalTag(string tagName)
        {
            foreach (DataGridViewRow row in _extTagsGridView.Rows) //O(N)
            {
                var vmExtTag = row.DataBoundItem as VMExtTag;
                if (vmExtTag != null && vmExtTag.Name == tagName)
                {
                    row.Selected = true;
                    _viewModel.ExtTagHighlightRow(row.Index);
                    break;
                }
            }
        }

        /// <summary>
        /// Can be called from any thread: off the UI thread it queues itself with BeginInvoke and
        /// returns before Enabled changes.
        /// </summary>
        public void EnableWindow(bool bEnable)
        {
            // True when the call comes from a thread other than the one that created the control.
            if (InvokeRequired)
            {
                BeginInvoke(new EnableWindowDelegate(EnableWindow), new object[] { bEnable});
            }
            else
            {
                Enabled = bEnable;
            }
        }

        #region IVsSelectionEvents Members

        /// <summary>
        /// Command context changes are ignored; S_OK tells the shell the event was handled.
        /// </summary>
        public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// When the active window or document frame changes to one whose view is a
        /// TagEditorToolWindow, the controller list is reloaded, so the Controller column's choices
        /// reflect changes made while the editor was in the background.
        /// </summary>
        public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            if (elementid == (uint)VSConstants.VSSELELEMID.SEID_DocumentFrame ||
                elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame)
            {
                var windowFrame = varValueNew as IVsWindowFrame;
                if (windowFrame != null)
                {
                    object documentViewObject;
                    int hr = windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out documentViewObject);
                    if (ErrorHandler.Failed(hr) == false)
                    {
                        var docView = documentViewObject as TagEditorToolWindow;
                        if (docView != null)
                        {
                            // Runs each time the editor frame becomes active; it uses _viewModel,
                            // which InitializeEditor creates.
                            _viewModel.RefreshControllersList();
                        }
                    }
                }
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Selection changes are acknowledged but not acted on.
        /// </summary>
        public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pTorvodexOld,
            ISelectionContainer pScOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pTorvodexNew, ISelectionContainer pScNew)
        {
            return VSConstants.S_OK;
        }

        #endregion

        /// <summary>
        /// Any value the grid cannot convert or store shows a generic error box; cancelling the
        /// edit then puts the cell back to its last committed value.
        /// </summary>
        private void _extTagsGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(PVcTagEditorPkgStrRes.InvalidData, 
                            PVcTagEditorPkgStrRes.Error,
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
            // Without this cancel the grid would keep the invalid text in the cell.
            _extTagsGridView.CancelEdit();
        }

        /// <summary>
        /// Same handling for the memory grid: error box, then the cell reverts.
        /// </summary>
        private void _memTagsGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(PVcTagEditorPkgStrRes.InvalidData,
                            PVcTagEditorPkgStrRes.Error,
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
            _memTagsGridView.CancelEdit();
        }

        /// <summary>
        /// Opens the import menu just below the button's bottom-left corner; the menu items start
        /// the two import paths.
        /// </summary>
        private void _btnImportTag_Click(object sender, EventArgs e)
        {
            ContextMenuOfImport.Show(_btnImportTag, 0, _btnImportTag.Height);
        }

        /// <summary>
        /// Asks the user for a file, rejects network paths and files whose extension is not .L5X
        /// (compared in upper case), and imports an accepted file in normal, non-offline mode with
        /// tag id 0.
        /// </summary>
        private void compactLogixToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filePath = String.Empty;
            var openDialog = new System.Windows.Forms.OpenFileDialog { Filter = PVcTagEditorPkgStrRes.CMXFileExtension };
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                filePath = openDialog.FileName.Trim();
            }
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            // Network paths are refused with an error message before any file reading.
            if (Utility.IsNetworkPath(filePath))
            {
                MessageBox.Show(PVcTagEditorPkgStrRes.ChooseLocalFile, SystemInfo.CurrentApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //extension of the selected path
            var extensionL5X = Path.GetExtension(filePath);
            // ToUpper makes the match case-insensitive, so ".l5x" and ".L5X" both pass.
            if (String.Equals(extensionL5X.ToUpper(), ".L5X"))
            {
                ImportTagsFromL5XFile(filePath, 0, false);
                return;
            }
            MessageBox.Show(PVcTagEditorPkgStrRes.XmlFileFormatIncorrect, SystemInfo.CurrentApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Copies the offline flag down the whole VariableVM tree: in offline mode every descendant
        /// is disabled and unselected, otherwise enabled and selected.
        /// </summary>
        private void GetsubTagEnableStatus(VariableVM variable, bool isOfflineFile)
        {
            foreach (VariableVM subVariable in variable.Variables)
            {
                subVariable.IsOfflineFile = isOfflineFile;
                if (isOfflineFile)
                {
                    subVariable.IsEnable = false;
                    subVariable.IsSelect = false;
                }
                else
                { 
                    subVariable.IsEnable = true;
                    subVariable.IsSelect = true;
                }
                GetsubTagEnableStatus(subVariable, isOfflineFile);
            }
        }

        /// <summary>
        /// Import tags from L5X file
        /// </summary>
        /// <param name="filePath">the path of selectedfile</param>
        /// <param name="tagId">the id of name which select by user</param>
        public void ImportTagsFromL5XFile(string filePath,int tagId, bool isOfflineFile)
        {
            // Two modes. Normal mode offers every tag, preselected, and imports the chosen ones as
            // new tags. Offline mode shows them disabled and unselected, and the single
            // SelectedTag supplies the address and type for the existing tag tagId through
            // SetTagValue.
            IReadDataFromL5X readDataFromL5X = new ReadDataFromL5X();
            var retVariables = new ObservableCollection<VariableVM>();
            if (readDataFromL5X.ImportTagsFromL5XFile(filePath, isOfflineFile, ref retVariables))
            {
                // The selector view model carries the mode too, so the dialog can switch to
                // single-tag selection.
                var tagSelectorVM = new TagSelectorVM() { IsOfflineFile = isOfflineFile };
                foreach (VariableVM variableVM in retVariables)
                {
                    variableVM.IsOfflineFile = isOfflineFile;
                    if (isOfflineFile)
                    {
                        variableVM.IsEnable = false;
                        variableVM.IsSelect = false;
                    }
                    else
                    {
                        variableVM.IsEnable = true;
                        variableVM.IsSelect = true;
                    }
                    GetsubTagEnableStatus(variableVM, isOfflineFile);
                    tagSelectorVM.Variables.Add(variableVM);
                }
                var tagSelectorWindow = new TagSelectorWindow(tagSelectorVM);
                // Removes the fourth entry of the dialog's access combo box for file imports; the
                // Micro800 import path leaves it in place.
                tagSelectorWindow.combAccess.Items.RemoveAt(3);

                //Display as dialog window.
                var helper = new WindowInteropHelper(tagSelectorWindow);
                // Parents the WPF dialog to the shell's dialog owner window, as in ImportTags;
                // without a shell it shows unowned.
                var vsUIShell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
                if (vsUIShell != null)
                {
                    IntPtr hwnd;
                    int hr = vsUIShell.GetDialogOwnerHwnd(out hwnd);
                    if (hr == VSConstants.S_OK)
                    {
                        helper.Owner = hwnd;
                    }
                }

                // Cancelling the dialog ends the import with no change.
                if (tagSelectorWindow.ShowDialog() == false)
                {
                    return;
                }
                // With no tag chosen, offline mode does nothing.
                if (isOfflineFile)
                {
                    if (tagSelectorVM.SelectedTag == null)
                    {
                        return;
                    }
                    // The file's data type goes through Transform2PvcDataType, FromDesc and ToDesc
                    // to produce the description string the Type column uses.
                    SetTagValue(tagId, DataTypes.ToDesc(
                        DataTypes.FromDesc(DataTypes.Transform2PvcDataType(tagSelectorVM.SelectedTag.DataType))),
                        tagSelectorVM.SelectedTag.Address);
                }
                else
                {
                    // The output window title includes the file path so the user can see which
                    // file was imported.
                    string title = string.Format(PVcTagEditorPkgStrRes.OutputImportL5XFilePath, filePath);
                    ImportSelectedTags(tagSelectorVM, title);
                }
            }
        }

        /// <summary>
        /// accType from string  
        /// </summary>
        /// <param name="acc"></param>
        private int AccTypeFromString(string acc)
        {
            // Anything that is neither the Write nor the ReadWrite label, including unmatched
            // text, maps to 1: Read is 1, Write is 2, ReadWrite is 3.
            int ret = 1;
            if (acc == PVcTagEditorPkgStrRes.Write)
            {
                ret = 2;
            }
            else if (acc == PVcTagEditorPkgStrRes.ReadWrite)
            {
                ret = 3;
            }
            return ret;
        }

        /// <summary>
        /// Import tags.
        /// </summary>
        public void ImportSelectedTags(TagSelectorVM tagSelectorVM, string strImportTitle)
        {
            // Writes progress to the output window, turns the selected variables into external
            // tags, asks whether same-name tags may be overwritten, and merges the result. Without
            // the project-organizer service nothing happens.
            IPVcPrjOrgService _pvcPrjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (_pvcPrjOrgService == null)
            {
                return;
            }
            // The output pane is brought forward and cleared before the import title is written.
            _pvcPrjOrgService.ActivateOutputWindow();
            var _vsOutputWinService = Package.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;
            var pvcDownloadWindow = new PVcDownloadWindow();
            pvcDownloadWindow.iVsOutputWindow = _vsOutputWinService;
            pvcDownloadWindow.Clear();

            if (!string.IsNullOrEmpty(strImportTitle))
            {
                pvcDownloadWindow.WriteOutput(strImportTitle, MessageType.Information);
            }
            pvcDownloadWindow.WriteOutput("\n", MessageType.Information);
            // Collects every variable the user checked anywhere in the selector's tree.
            ICollection<VariableVM> lstSelectedVariables = tagSelectorVM.GetAllSelectVariables();
            var convertedTags = new List<VMExtTag>();
            foreach (VariableVM variable in lstSelectedVariables)
            {
                // Tag names come from the full path TagName made safe by GetTagNameFollowRule,
                // while Address keeps the original path; "Tanks[2].Level" becomes the name
                // "Tanks_2_Level".
                string variableName = GetTagNameFollowRule(variable.TagName);
                var newTag = new ExternalTag
                {
                    Name = variableName,
                    Address = variable.Address,
                    DataType = DataTypes.GetRuntimeDataType(DataTypes.FromDesc(variable.DataType)),
                    Description = variable.Comment,
                    AccessType = AccTypeFromString(variable.Access)
                };
                // Variables whose data type maps to a runtime type of 0 are left out of the
                // import.
                if (newTag.DataType != 0)
                {
                    var vmExtTag = _viewModel.ConvertToVMExtTag(newTag);
                    convertedTags.Add(vmExtTag);
                }
            }
            // When nothing converts, the completion message reports the number of selected
            // variables and returns.
            if (convertedTags.Count <= 0)
            {
                pvcDownloadWindow.WriteOutput(string.Format(PVcTagEditorPkgStrRes.OutputImportCompletion, lstSelectedVariables.Count), MessageType.Information);
                return;
            }

            // Default is to replace tags with the same names; a No answer keeps the existing tags
            // instead.
            bool isReplaceSameNameTag = true;
            int sameTagCount = _viewModel.GetSameNameTagsCount(convertedTags);
            if (sameTagCount > 0)
            {
                DialogResult r = MessageBox.Show(PVcTagEditorPkgStrRes.OverWriteImportedTag, 
                                         SystemInfo.CurrentApplicationName,
                                         MessageBoxButtons.YesNo, 
                                         MessageBoxIcon.Warning);
                if (r == DialogResult.No)
                {
                    isReplaceSameNameTag = false;
                    // When every converted tag clashes and the user declines overwrite, nothing is
                    // merged and the completion count is reported.
                    if (sameTagCount == convertedTags.Count)
                    {
                        pvcDownloadWindow.WriteOutput(string.Format(PVcTagEditorPkgStrRes.OutputImportCompletion, sameTagCount), MessageType.Information);
                        return;
                    }
                }
            }
            var replacedExtTags = new List<int>();
            // The view model logs to the download window and returns the indexes of affected rows,
            // which are then selected in the grid.
            _viewModel.ReplaceVMExtTags(pvcDownloadWindow, convertedTags, replacedExtTags, isReplaceSameNameTag);
            _extTagsGridView.ClearSelection();
            foreach (int rowIndex in replacedExtTags)
            {
                _extTagsGridView.Rows[rowIndex].Selected = true;
            }

            UIExternalTag();
        }

        private void micro800ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This menu item does not read a file here; it signals the tag editor service, and the
            // work happens in whatever handles that service event.
            var service = Package.GetGlobalService(typeof(STagEditorService)) as ITagEditorService;
            if (service != null)
            {
                service.FireImportTagsClickedButton();
            }
        }

        /// <summary>
        /// Replaces special characters in a tag name with "_".
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>  
        private string GetTagNameFollowRule(string name)
        {
            // Each ':', '.', '[', ']' or ',' becomes "_", runs of underscores collapse to one, and
            // one trailing underscore is dropped. Example: "Program:Main.Tank[2]" becomes
            // "Program_Main_Tank_2_", then "Program_Main_Tank_2".
            string pattern = @"[:.]|[[]|[]]|[,]";
            Regex regex = new Regex(pattern);
            string tagName = regex.Replace(name, "_");
            // Repeats until no "__" remains, since one Replace pass turns "___" into "__".
            while (tagName.Contains("__"))
            {
                tagName = tagName.Replace("__", "_");
            }

            //tag name can not end with "_" when import
            if (tagName.EndsWith("_"))
            {
                // Only the last character is removed; the collapse above leaves at most one
                // trailing underscore.
                tagName = tagName.Substring(0, tagName.Length - 1);
            }

            return tagName;
        }

        #region Window Close Active
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when called from Dispose: the designer container
            // first, then the view model, each set to null after disposal.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }

                if (_viewModel != null)
                {
                    _viewModel.Dispose();
                    _viewModel = null;
                }
            }
            // The base class disposes the child controls and the window handle last.
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Signature used by EnableWindow to queue itself onto the UI thread through BeginInvoke.
        /// </summary>
        delegate void EnableWindowDelegate(bool bEnable);
    }
}

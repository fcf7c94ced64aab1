/*
 * Acts as the view model for a tag editor: it loads external, memory and system tags and global
 * connections from a tag manager service into binding lists, and converts between service records
 * and view-model tags. Adds, deletes and pastes go to the service first and change the lists only
 * for the tags the service accepts. Adds, deletes, pastes and property edits of external and
 * memory tags are recorded as grouped entries on separate undo/redo stack pairs, and Undo/Redo
 * replay them against the service. InitRuntimeService attaches the service and must run before the
 * tag operations, InitGlobalConns or the update-rate setter. System tags and global connections
 * are loaded for display only and never reach the undo stacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcSettingsPackage;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcFileTransferLibrary;
using JALROTIX.CommonLibrary.Runtime;


namespace JALROTIX.PVcTagEditorPackage.VM
{
    /// <summary>
    /// Owns four BindingSource objects, released by Dispose, and keeps one undo/redo stack pair for
    /// external tags and another for memory tags, selected by the strings "ExternalTag" and
    /// "MemoryTag".
    /// </summary>
    public class TagEditorVM : INotifyPropertyChanged, IDisposable
    {
        #region Field

        /// <summary>
        /// Caps the number of tags that ReplaceVMExtTags and ReplaceVMMemTags will create, and
        /// doubles as the "no row found" index marker in their name lookups.
        /// </summary>
        private const int MAX_TAG_NUM = 1500;
        /// <summary>
        /// Threshold for the floating-point comparisons in ReplaceVMExtTags. A difference of 1e-9
        /// or less counts as equal, so that property is not assigned.
        /// </summary>
        private const double TagValueTolerance = .000000001;
        /// <summary>
        /// Cached copy of the service's global-connection update rate. InitGlobalConns loads it,
        /// and the GlobalConnectionUpdateRate setter writes it.
        /// </summary>
        private int _globalConnUpdateRate;

        /// <summary>
        /// Stays null until InitRuntimeService finds the bridge service. Every create, delete, read
        /// and convert helper below calls through it.
        /// </summary>
        private IPVcTagManager _tagService;

        /// <summary>
        /// Each BindingSource wraps the list declared after it. The constructor wires the pairs,
        /// and views bind to the sources so MoveLast and Position drive the selected row.
        /// </summary>
        private BindingSource _extTagBinding = new BindingSource();
        private BindingListView<VMExtTag> _extTags = new BindingListView<VMExtTag>();
        private BindingSource _memTagBinding = new BindingSource();
        private BindingListView<VMMemTag> _memTags = new BindingListView<VMMemTag>();
        private BindingSource _sysTagBinding = new BindingSource();
        private BindingList<VMSysTag> _sysTags = new BindingList<VMSysTag>();
        private BindingSource _globalConnBinding = new BindingSource();
        private BindingListView<VMGlobalConn> _globalConns = new BindingListView<VMGlobalConn>();

        /// <summary>
        /// Display strings for access types, filled in the order Read, Write, ReadWrite and exposed
        /// unchanged through ValidAccessTypes.
        /// </summary>
        List<string> _accessType = new List<string>();
        private List<string> m_Controllers = new List<string>();

        /// <summary>
        /// Each stack entry is a group of actions tagged with an ActionType. Pastes are bracketed
        /// by two ItemPaste marker groups, and any new edit clears the matching redo stack.
        /// </summary>
        private Stack<UndoableActions> _etUndoStack = new Stack<UndoableActions>();
        private Stack<UndoableActions> _etRedoStack = new Stack<UndoableActions>();
        private Stack<UndoableActions> _mtUndoStack = new Stack<UndoableActions>();
        private Stack<UndoableActions> _mtRedoStack = new Stack<UndoableActions>();

        private BindingList<string> _connTagNames = new BindingList<string>();
        /// <summary>
        /// Maps the caption a global connection reports to the resource key of its localized
        /// description. ConvertToVMGlobalConn gives an empty description to any caption not listed
        /// here.
        /// </summary>
        private static Dictionary<string, string> _globalConnCaptionLookup = new Dictionary<string, string>()
        {
            { "System Clock - Year", "GC_SystemClockYear" },
            { "System Clock - Month", "GC_SystemClockMonth" },
            { "System Clock - Day", "GC_SystemClockDay" },
            { "System Clock - Hour", "GC_SystemClockHour" },
            { "System Clock - Minute", "GC_SystemClockMinute" },
            { "System Clock - Second", "GC_SystemClockSecond" },
            { "Short Date", "GC_ShortDate" },
            { "Long Date", "GC_LongDate" }, 
            { "Current Screen Number", "GC_CurrentScreenNumber" },
            { "Language", "GC_Language" },
            { "Screen Saver Control", "GC_ScreenSaverControl" },
            { "LCD Brightness", "GC_LCDBrightness" },
            { "Current User", "GC_CurrentUser" },
            { "Idle Timeout", "GC_IdleTimeout" },
            { "RAM Size", "GC_RAMSize" },
            { "Free Storage Memory", "GC_FreeStorageMemory" },
            { "Free Application Memory", "GC_FreeApplicationMemory" },
            { "Acknowledge All Alarms", "GC_AcknowledgeAllAlarms" },
            { "Clear All Alarms", "GC_ClearAllAlarms" },
            { "Clear All Alarms Status", "GC_ClearAllAlarmsStatus" },
            { "Print Mode", "GC_PrintMode" }
        };


        #endregion

        #region Constructor

        /// <summary>
        /// Fills the access-type list before anything can bind to it, attaches each binding list to
        /// its BindingSource, and loads the controller names. No tags are loaded until
        /// InitRuntimeService is called.
        /// </summary>
        public TagEditorVM()
        {
            _accessType.Add(PVcTagEditorPkgStrRes.Read);
            _accessType.Add(PVcTagEditorPkgStrRes.Write);
            _accessType.Add(PVcTagEditorPkgStrRes.ReadWrite);

            _extTagBinding.DataSource = _extTags;
            _sysTagBinding.DataSource = _sysTags;
            _memTagBinding.DataSource = _memTags;
            _globalConnBinding.DataSource = _globalConns;

            RefreshControllersList();
         }

        public List<string> Controllers 
        {
            get { return m_Controllers; } 
        }

        /// <summary>
        /// Clears and refills the same list instance that Controllers returns, so existing holders
        /// of that list see the new names. If the settings service is absent, the list is left
        /// empty.
        /// </summary>
        public void RefreshControllersList()
        {
            m_Controllers.Clear();
            
            /* Add Controller List */
            ISettingsService settings = Package.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settings != null)
            {
                List<string> lcontrollerlist;
                settings.GetCurrentControllerList(out lcontrollerlist);
                foreach (string controller in lcontrollerlist)
                    m_Controllers.Add(controller);
            }
        }

        /// <summary>
        /// Looks the project-organization service up on every read. It returns true only when that
        /// service exists and reports the shell environment compared here; a missing service gives
        /// false.
        /// </summary>
        public bool IsCCWRunning
        {
            get
            {
                IPVcPrjOrgService iPrjOrg = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                if (iPrjOrg != null && (iPrjOrg.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW))
                {
                    return true;
                }
                else
                    return false;
            }
        }

        #endregion

        #region Service

        /// <summary>
        /// Adds only the service tags whose exact name is not already in the list, subscribes them
        /// for undo and moves the selection to the last row. Existing rows are neither updated nor
        /// removed. The method does nothing before InitRuntimeService has attached the service.
        /// </summary>
        public void UpdateExternalTags()
        {
            if (_tagService == null)
                return;

            List<ExternalTag> extTags;
            _tagService.GetExternalTags(out extTags);
            foreach (ExternalTag extTag in extTags)
            {
                VMExtTag vmExtTag = _extTags.FirstOrDefault( x => x.Name == extTag.Name );
                if (vmExtTag == null)
                {
                    VMExtTag newTag = ConvertToVMExtTag(extTag);
                    newTag.TagPropertyChanged += new TagPropertyChangedEventHandler(tag_PropertyChanged);
                    _extTags.Add(newTag);
                    _extTagBinding.MoveLast();
                }
            }
        }


        /// <summary>
        /// If the bridge service cannot be found, the method returns before storing it, so
        /// _tagService stays null and all lists stay empty. Otherwise it appends every external,
        /// memory and system tag the service reports.
        /// </summary>
        public void InitRuntimeService()
        {
            IPVcTagManager tagService = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
            if (tagService == null)
                return;

            _tagService = tagService;


            List<ExternalTag> extTags;
            _tagService.GetExternalTags(out extTags);
            foreach (ExternalTag extTag in extTags)
            {
                VMExtTag vmExtTag = ConvertToVMExtTag(extTag);
                // Subscribing after conversion keeps the initial load off the undo stack; only
                // later edits of the tag produce undo entries.
                vmExtTag.TagPropertyChanged += new TagPropertyChangedEventHandler(tag_PropertyChanged);
                _extTags.Add(vmExtTag);
                _extTagBinding.MoveLast();
            }

            List<MemoryTag> memTags;
            _tagService.GetMemoryTags(out memTags);
            foreach (MemoryTag memTag in memTags)
            {
                VMMemTag vmMemTag = ConvertToVMMemTag(memTag);
                vmMemTag.TagPropertyChanged += new TagPropertyChangedEventHandler(memTag_PropertyChanged);
                _memTags.Add(vmMemTag);
                _memTagBinding.MoveLast();
            }

            List<SystemTag> sysTags;
            _tagService.GetSystemTags(out sysTags);
            foreach (SystemTag sysTag in sysTags)
            {
                string name = sysTag.Name;
                // The numeric access code becomes its display string. Read is the fallback, so a
                // code that is neither writing nor reading-writing displays as Read.
                string access = PVcTagEditorPkgStrRes.Read;
                if (sysTag.AccessType == (int) AccessTypeEnum.MvDE_ReadingWriting)
                    access = PVcTagEditorPkgStrRes.ReadWrite;
                else if (sysTag.AccessType == (int)AccessTypeEnum.MvDE_Writing)
                    access = PVcTagEditorPkgStrRes.Write;
                string description = GetSystemTagDescription(name);

                VMSysTag vmSysTag = new VMSysTag(name, access, description);

                // System tags get no change handler and no tag id, so they never appear in the
                // undo stacks or service updates driven by this class.
                _sysTags.Add(vmSysTag);
            }


        }

        /// <summary>
        /// Expects _tagService to be set by InitRuntimeService. It rebuilds the connection list
        /// from scratch and then replaces GlobalConnectionTags with a new list object, so consumers
        /// must read that property again after this call.
        /// </summary>
        public void InitGlobalConns()
        {
            List<GlobalConnection> gConns;

            _tagService.GetGlobalConnections(out gConns);
            _globalConns.Clear();
            foreach (GlobalConnection gConn in gConns)
            {
                // Connections with an empty caption are left out of the grid entirely.
                if (gConn.Caption == "")
                    continue;

                VMGlobalConn vmGConn = ConvertToVMGlobalConn(gConn);
                _globalConns.Add(vmGConn);
            }

            List<string> connTagNames; 
            _tagService.GetAllTagNames(out connTagNames);
            // Inserting an empty entry at index 0 gives the tag-name choices a blank option ahead
            // of the real tag names.
            connTagNames.Insert(0, "");
            GlobalConnectionTags = new BindingList<string>(connTagNames);

            int updateRate;
            _tagService.GetGlobalConnUpdateRate(out updateRate);
            _globalConnUpdateRate = updateRate;
        }

        /// <summary>
        /// Drops the first character of the tag name and appends "_Description" to form the
        /// resource key. For example, the name "XAlarm" looks up "Alarm_Description". An empty name
        /// makes Substring(1) throw ArgumentOutOfRangeException.
        /// </summary>
        private string GetSystemTagDescription(string systemTag)
        {
            string pattern = systemTag.Substring(1) + "_Description";
            string description = ResourceHelper.GetString(typeof(PVcTagEditorPkgStrRes), pattern);
            return description;
        }

        #endregion

        #region Properties

        public BindingSource Source
        {
            get { return _extTagBinding; }
        }

        public BindingSource MemoryTagBindingSource
        {
            get { return _memTagBinding; }
        }

        public BindingSource SystemTagBindingSource
        {
            get { return _sysTagBinding; }
        }

        public BindingListView<VMExtTag> ExternalTags
        {
            get { return _extTags; }
        }

        public BindingListView<VMMemTag> MemoryTags
        {
            get { return _memTags; }
        }

        public BindingSource GlobalConnBindingSource
        {
            get { return _globalConnBinding; }
        }

        public BindingList<string> GlobalConnectionTags
        {
            get { return _connTagNames;  }
            set { _connTagNames = value; }
        }

        /// <summary>
        /// The setter stores the value in the field before asking the service. When the service
        /// rejects it, the exception is thrown with the field already holding the new value.
        /// </summary>
        public int GlobalConnectionUpdateRate
        {
            get { return _globalConnUpdateRate; }
            set 
            { 
                _globalConnUpdateRate = value; 
                if (!_tagService.SetGlobalConnUpdateRate(value))
                    throw new Exception(PVcTagEditorPkgStrRes.InvalidValue);
            }
        }

        #endregion

        #region ExternalTag

        /// <summary>
        /// Selects a row in the external-tag grid by moving the binding source's current position.
        /// </summary>
        public void ExtTagHighlightRow(int position)
        {
            _extTagBinding.Position = position;
        }

        /// <summary>
        /// The service creates the tag first and supplies its id and defaults. The new row is then
        /// appended, selected and recorded as a one-item ItemAdd group so Undo deletes it again.
        /// </summary>
        public void AddVMExtTag()
        {
            VMExtTag vmExtTag = CreateExternalTag();
            _extTags.Add(vmExtTag);
            _extTagBinding.MoveLast();
            vmExtTag.TagPropertyChanged += new TagPropertyChangedEventHandler(tag_PropertyChanged);

            UndoableAction action = new UndoableAction(vmExtTag, "add new external tag");
            UndoableActions addActions = new UndoableActions(ActionType.ItemAdd);
            addActions.Add(action);

            _etUndoStack.Push(addActions);
            _etRedoStack.Clear();
        }

        /// <summary>
        /// All tags the service accepts form one ItemAdd group, so a single Undo removes the whole
        /// batch. Tags the service refuses are skipped, and the group is pushed even when empty.
        /// </summary>
        public void AddVMExtTags(List<VMExtTag> extTags)
        {
            UndoableActions actions = new UndoableActions(ActionType.ItemAdd);
            foreach (VMExtTag vmExtTag in extTags)
            {
                // The limit is checked before each add, so a batch that would pass
                // VMExtTag.KTagLimit is cut off at the limit and the remaining tags are ignored.
                if (_extTags.Count >= VMExtTag.KTagLimit)
                    break;

                if (CreateExternalTag(vmExtTag))
                {
                    _extTags.Add(vmExtTag);
                    _extTagBinding.MoveLast();
                    vmExtTag.TagPropertyChanged += new TagPropertyChangedEventHandler(tag_PropertyChanged);
                    UndoableAction action = new UndoableAction(vmExtTag, "add new external tag");
                    actions.Add(action);

                }
            }

            _etUndoStack.Push(actions);
            _etRedoStack.Clear();
        }


        /// <summary>
        /// Imports tags by name: a name already in the list updates that row when overwrite is true
        /// and is skipped otherwise, and a new name creates a tag. rowsModified receives the index
        /// of each updated or appended row. The output window, when given, receives per-tag
        /// messages and a summary.
        /// </summary>
        public void ReplaceVMExtTags(IDownloadWindow win, List<VMExtTag> extTags, List<int> rowsModified, bool overwrite = true)
        {
            UndoableActions parentActions = new UndoableActions(ActionType.ItemPaste);
            UndoableActions childActions = new UndoableActions(ActionType.ItemPaste);
            // The undo stack gets an opening ItemPaste marker now and a closing one at the end.
            // Everything pushed between them is undone or redone as one paste by
            // UndoPasteOperation and RedoPasteOperation.
            _etUndoStack.Push(parentActions);

            int processed = 0;
            int total = extTags.Count();
            int createdTag = 0;

            // Overwrites do not grow the list, so the loop limit is raised by the number of
            // incoming names that already exist, compared case-insensitively. For example, 1495
            // existing tags and 10 incoming with 4 matches give a limit of 1504.
            int max;
            if (overwrite)
                max = MAX_TAG_NUM + GetSameNameTagsCount(extTags);
            else
                max = MAX_TAG_NUM;
            foreach (VMExtTag vmExtTag in extTags)
            {
                // Stops the import once the list has reached the limit. Tags left after a break
                // are neither processed nor created and count as skipped in the summary.
                if (_extTags.Count >= max)
                    break;

                // Finds the first row with exactly the same name. extTagIndex stays at MAX_TAG_NUM
                // when none matches, and a match is added to rowsModified only when overwrite is
                // true.
                int extTagIndex = MAX_TAG_NUM;
                for (int i = 0; i < _extTags.Count; i++)
                {
                    if (_extTags[i].Name.Equals(vmExtTag.Name))
                    {
                        extTagIndex = i;

                        if (!overwrite)
                            break;

                        rowsModified.Add(extTagIndex);
                        break;
                    }
                }
                if (extTagIndex != MAX_TAG_NUM)
                {
                    if (overwrite)
                    {
                        // Each property is assigned only when it differs, so no setter runs for
                        // unchanged values. Any TagPropertyChanged entries those setters raise are
                        // pushed between the paste markers.
                        if (_extTags[extTagIndex].Type != vmExtTag.Type) _extTags[extTagIndex].Type = vmExtTag.Type;
                        if (_extTags[extTagIndex].Controller != vmExtTag.Controller) _extTags[extTagIndex].Controller = vmExtTag.Controller;
                        if (_extTags[extTagIndex].Address != vmExtTag.Address) _extTags[extTagIndex].Address = vmExtTag.Address;
                        if (_extTags[extTagIndex].AccessType != vmExtTag.AccessType) _extTags[extTagIndex].AccessType = vmExtTag.AccessType;
                        if (_extTags[extTagIndex].UpdateRate != vmExtTag.UpdateRate) _extTags[extTagIndex].UpdateRate = vmExtTag.UpdateRate;
                        if (_extTags[extTagIndex].Scaling != vmExtTag.Scaling) _extTags[extTagIndex].Scaling = vmExtTag.Scaling;
                        // The double ranges are compared against TagValueTolerance rather than
                        // with !=, so values that differ only by rounding are left alone.
                        if (Math.Abs(_extTags[extTagIndex].MinValue - vmExtTag.MinValue) > TagValueTolerance) _extTags[extTagIndex].MinValue = vmExtTag.MinValue;
                        if (Math.Abs(_extTags[extTagIndex].MaxValue - vmExtTag.MaxValue) > TagValueTolerance) _extTags[extTagIndex].MaxValue = vmExtTag.MaxValue;
                        if (Math.Abs(_extTags[extTagIndex].RawMin - vmExtTag.RawMin) > TagValueTolerance) _extTags[extTagIndex].RawMin = vmExtTag.RawMin;
                        if (Math.Abs(_extTags[extTagIndex].RawMax - vmExtTag.RawMax) > TagValueTolerance) _extTags[extTagIndex].RawMax = vmExtTag.RawMax;
                        if (Math.Abs(_extTags[extTagIndex].ScaledMin - vmExtTag.ScaledMin) > TagValueTolerance) _extTags[extTagIndex].ScaledMin = vmExtTag.ScaledMin;
                        if (Math.Abs(_extTags[extTagIndex].ScaledMax - vmExtTag.ScaledMax) > TagValueTolerance) _extTags[extTagIndex].ScaledMax = vmExtTag.ScaledMax;
                        if (_extTags[extTagIndex].Description != vmExtTag.Description) _extTags[extTagIndex].Description = vmExtTag.Description;
                        if (win != null)
                        {
                            win.WriteOutput(string.Format(PVcTagEditorPkgStrRes.OutputProcessReplaced, vmExtTag.Name), MessageType.Information);
                            win.WriteOutput("\n", MessageType.Information);
                        }
                    }
                }
                else
                {
                    // A new name is still refused once the list holds MAX_TAG_NUM tags, even when
                    // the raised loop limit allows more rows. Continuing here leaves the tag out
                    // of processed. With 1495 tags, five new names fill the list to 1500, and
                    // later new names are skipped while matching names are still updated.
                    if (_extTags.Count >= MAX_TAG_NUM)
                        continue;
                    UndoableActions undoPasteActions = new UndoableActions(ActionType.ItemAdd);
                    // The service assigns the id and may return a different name, which
                    // CreateExternalTag copies back. A tag the service refuses is skipped and
                    // not counted as processed.
                    if (!CreateExternalTag(vmExtTag))
                        continue;
                    // New tags go at the current end, so the index recorded in rowsModified is the
                    // row count before the insert.
                    extTagIndex = _extTags.Count;
                    rowsModified.Add(extTagIndex);
                    _extTags.Insert(extTagIndex, vmExtTag);

                    vmExtTag.TagPropertyChanged += new TagPropertyChangedEventHandler(tag_PropertyChanged);
                    UndoableAction action = new UndoableAction(vmExtTag, "add new external tag");
                    undoPasteActions.Add(action);
                    // Each created tag gets its own ItemAdd group inside the paste brackets.
                    // UndoPasteOperation deletes these one by one.
                    _etUndoStack.Push(undoPasteActions);

                    if (win != null)
                    {
                        win.WriteOutput(string.Format(PVcTagEditorPkgStrRes.OutputProcessCreated, vmExtTag.Name), MessageType.Information);
                        win.WriteOutput("\n", MessageType.Information);
                    }
                    ++createdTag;
                }
                
                // Counts every tag that reached this point: matched rows, whether or not overwrite
                // is true, and created tags.
                ++processed;
            }

            // Pushing the closing marker last means UndoTagChanges sees ItemPaste on top and hands
            // the whole bracket to UndoPasteOperation. Clearing the redo stack drops redo history
            // that no longer applies.
            _etUndoStack.Push(childActions);
            _etRedoStack.Clear();

            // In the summary, replaced equals processed minus created, and skipped equals total
            // minus processed. For example, 10 incoming, 3 matched, 5 created and 2 refused at the
            // cap print 3 replaced, 5 created and 2 skipped. Without overwrite, the matched tags
            // are reported as skipped instead of replaced.
            if (win != null)
            {
                if(overwrite)
                    win.WriteOutput(string.Format(PVcTagEditorPkgStrRes.OutputImportSuccessfully, processed - createdTag, createdTag, (total - processed)), MessageType.Information);
                else
                    win.WriteOutput(string.Format(PVcTagEditorPkgStrRes.OutputImportSuccessfully, 0, createdTag, ((processed - createdTag) + (total - processed))), MessageType.Information);
            }
                
            
        }

        /// <summary>
        /// The memory-tag version of ReplaceVMExtTags: it always overwrites matched names and
        /// writes no output. It uses the same paste-marker bracketing on the memory-tag undo stack.
        /// </summary>
        public void ReplaceVMMemTags(List<VMMemTag> memTags, List<int> rowsModified)
        {
            UndoableActions parentActions = new UndoableActions(ActionType.ItemPaste);
            UndoableActions childActions = new UndoableActions(ActionType.ItemPaste);
            _mtUndoStack.Push(parentActions);

            foreach (VMMemTag vmMemTag in memTags)
            {
                // The cap is checked before every tag, matched or new. Once the list holds
                // MAX_TAG_NUM memory tags, the remaining tags are not updated either.
                if (_memTags.Count >= MAX_TAG_NUM)
                    break;

                int memTagIndex = MAX_TAG_NUM;
                for (int i = 0; i < _memTags.Count; i++)
                {
                    if (_memTags[i].Name.Equals(vmMemTag.Name))
                    {
                        memTagIndex = i;
                        rowsModified.Add(memTagIndex);
                        break;
                    }
                }
                if (memTagIndex != MAX_TAG_NUM)
                {
                    // As in the external-tag version, each property is assigned only when it
                    // differs, so unchanged fields run no setters.
                    if (_memTags[memTagIndex].Type != vmMemTag.Type) _memTags[memTagIndex].Type = vmMemTag.Type;
                    if (_memTags[memTagIndex].Retentive != vmMemTag.Retentive) _memTags[memTagIndex].Retentive = vmMemTag.Retentive;
                    if (_memTags[memTagIndex].InitialValue != vmMemTag.InitialValue) _memTags[memTagIndex].InitialValue = vmMemTag.InitialValue;
                    if (_memTags[memTagIndex].Description != vmMemTag.Description) _memTags[memTagIndex].Description = vmMemTag.Description;
                }
                else
                {
                    // The new tag is inserted at the end and wrapped in its own ItemAdd group so
                    // UndoPasteOperation can delete it individually.
                    UndoableActions undoPasteActions = new UndoableActions(ActionType.ItemAdd);
                    CreateMemoryTag(vmMemTag);
                    memTagIndex = _memTags.Count;
                    rowsModified.Add(memTagIndex);
                    _memTags.Insert(memTagIndex, vmMemTag);

                    vmMemTag.TagPropertyChanged += new TagPropertyChangedEventHandler(memTag_PropertyChanged);
                    UndoableAction action = new UndoableAction(vmMemTag, "add new external tag");
                    undoPasteActions.Add(action);
                    _mtUndoStack.Push(undoPasteActions);
                }
            }

            _mtUndoStack.Push(childActions);
            _mtRedoStack.Clear();
        }

        /// <summary>
        /// Converts each row of strings into a view-model tag with id 0, applying GetRawExtTag's
        /// defaults and range checks. The service and the lists are not touched here.
        /// </summary>
        public List<VMExtTag> ConvertToRawExtTags(List<List<string>> rawExtTags)
        {
            List<VMExtTag> vmExtTags = new List<VMExtTag>();
            foreach (List<string> rawTag in rawExtTags)
            {
                VMExtTag vmExtTag = GetRawExtTag(rawTag);
                vmExtTags.Add(vmExtTag);
            }

            return vmExtTags;
        }

        /// <summary>
        /// Memory-tag counterpart of ConvertToRawExtTags. It builds id-0 tags through GetRawMemTag
        /// without calling the service.
        /// </summary>
        public List<VMMemTag> ConvertToRawMemTags(List<List<string>> rawMemTags)
        {
            List<VMMemTag> vmMemTags = new List<VMMemTag>();
            foreach (List<string> rawTag in rawMemTags)
            {
                VMMemTag vmMemTag = GetRawMemTag(rawTag);
                vmMemTags.Add(vmMemTag);
            }

            return vmMemTags;
        }

        /// <summary>
        /// The list is not changed while converting, so the limit check either passes for every row
        /// or stops the first one. AddVMExtTags then enforces the limit for each add.
        /// </summary>
        public void AddVMRawExtTags(List<List<string>> rawExtTags)
        {
            List<VMExtTag> vmExtTags = new List<VMExtTag>();
            foreach (var rawTag in rawExtTags)
            {
                if (_extTags.Count >= VMExtTag.KTagLimit)
                    break;

                VMExtTag vmExtTag = GetRawExtTag(rawTag);
                vmExtTags.Add(vmExtTag);
            }

            AddVMExtTags(vmExtTags);
        }

        /// <summary>
        /// Builds one external tag from a row of strings. Each value is matched to a property by
        /// its VMExtTagProperty index, and a missing or unparsable value keeps the default set
        /// below.
        /// </summary>
        private VMExtTag GetRawExtTag(List<string> rawTag)
        {
            // If there is anything wrong with the tag,
            // just set it empty, cuz we cannot rely
            // on user to fix all

            int KUNDEFINED = 14;
            // At most 14 columns are read, and extra columns are ignored. A shorter row fills only
            // the indexes it has, so a 3-column row sets just the first three properties.
            int tagDefinitionLength = rawTag.Count > KUNDEFINED ? KUNDEFINED : rawTag.Count;


            // Some Temp Value, to help us easy to define default
            string name = "";
            DataType dataType = DataType.int16;
            string address = "";
            string controller = "";
            string description = "";

            // Access Type "ReadWrite" if there is no input
            string accessType = PVcTagEditorPkgStrRes.ReadWrite;

            // Update Rate is 500 ms if there is no input
            int updateRate = 500;

            // Not Scaling if there is no input
            bool scaling = false;

            // The range starts as the full range of the default int16 type, and parsing the Type
            // column resets it to the range of the new type.
            double minValue = DataTypes.GetMin(dataType);
            double maxValue = DataTypes.GetMax(dataType);

            // These raw and scaled bounds are replaced only when scaling is already true at the
            // time their column is read. Otherwise the 1..2 defaults remain.
            float rawMin = 1f;
            float rawMax = 2f;
            float scaledMin = 1f;
            float scaledMax = 2f;

            // The branches use the values parsed so far. The RawMin/RawMax and Scaling branches
            // see the parsed type only if the Type index comes earlier, and the RawLow through
            // ScaleHigh branches need Scaling to come earlier as well.
            for (int i = 0; i < tagDefinitionLength; i++)
            {
                string tagProperty = rawTag[i];
                if (i == (int)VMExtTagProperty.Name)
                {
                    name = tagProperty;
                }
                else if (i == (int)VMExtTagProperty.Type)
                {
                    // A type description that DataTypes does not recognize falls back to int16
                    // rather than rejecting the row.
                    dataType = DataTypes.FromDesc(tagProperty);
                    if (dataType == DataType.unsupported)
                        dataType = DataType.int16;
                    minValue = DataTypes.GetMin(dataType);
                    maxValue = DataTypes.GetMax(dataType);
                }
                else if (i == (int)VMExtTagProperty.Address)
                {
                    address = tagProperty;
                }
                else if (i == (int)VMExtTagProperty.Controller)
                {
                    controller = tagProperty;
                }
                else if (i == (int)VMExtTagProperty.RawMin)
                {
                    // The RawMin and RawMax columns fill the tag's MinValue and MaxValue. Boolean
                    // and String tags keep their type defaults.
                    if (dataType != DataType.Boolean && dataType != DataType.String)
                        minValue = GetValidMin(dataType, tagProperty);
                }
                else if (i == (int)VMExtTagProperty.RawMax)
                {
                    if (dataType != DataType.Boolean && dataType != DataType.String)
                        maxValue = GetValidMax(dataType, tagProperty);
                }
                else if (i == (int)VMExtTagProperty.AccessType)
                {
                    if (tagProperty == PVcTagEditorPkgStrRes.Read 
                        || tagProperty == PVcTagEditorPkgStrRes.Write 
                        || tagProperty == PVcTagEditorPkgStrRes.ReadWrite)
                    {
                        accessType = tagProperty;
                    }
                }
                else if (i == (int)VMExtTagProperty.UpdateRate)
                {
                    // An unparsable value keeps 500. Values above 360000 are clamped to 360000,
                    // and smaller values, negatives included, pass through unchanged.
                    int tempUpdateRate;
                    if (Int32.TryParse(tagProperty, out tempUpdateRate))
                    {
                        if (tempUpdateRate > 360000)
                            updateRate = 360000;
                        else
                            updateRate = tempUpdateRate;
                    }
                }
                else if (i == (int)VMExtTagProperty.Scaling)
                {
                    // Boolean and String tags never scale, whatever the column holds. For other
                    // types, text that Boolean.TryParse cannot read, such as "yes", keeps the
                    // previous value.
                    if (dataType == DataType.Boolean || dataType == DataType.String)
                        scaling = false;
                    else
                    {
                        bool tempScaling;
                        if (Boolean.TryParse(tagProperty, out tempScaling))
                            scaling = tempScaling;
                    }

                }
                else if (i == (int)VMExtTagProperty.RawLow)
                {
                    float tempNum;
                    if (float.TryParse(tagProperty, out tempNum) && scaling)
                        rawMin = tempNum;
                }
                else if (i == (int)VMExtTagProperty.RawHigh)
                {
                    float tempNum;
                    if (float.TryParse(tagProperty, out tempNum) && scaling)
                        rawMax = tempNum;
                }
                else if (i == (int)VMExtTagProperty.ScaleLow)
                {
                    float tempNum;
                    if (float.TryParse(tagProperty, out tempNum) && scaling)
                        scaledMin = tempNum;
                }
                else if (i == (int)VMExtTagProperty.ScaleHigh)
                {
                    float tempNum;
                    if (float.TryParse(tagProperty, out tempNum) && scaling)
                        scaledMax = tempNum;
                }
                else // i == (int)VMExtTagProperty.Description
                {
                    // Any index not matched by the earlier branches lands here, so every column
                    // without its own branch is taken as the description.
                    description = tagProperty;
                }
            }

            VMExtTag vmExtTag = new VMExtTag(0, name, dataType, controller, address, description, accessType,
                updateRate, scaling, minValue, maxValue, rawMin, rawMax, scaledMin, scaledMax);
            return vmExtTag;
        }

        /// <summary>
        /// Returns the parsed value when it lies within the data type's range. Otherwise, or when
        /// parsing fails, it returns the type minimum. With a range of -32768..32767, "-40000" and
        /// "abc" both give -32768, and "100" gives 100.
        /// </summary>
        private double GetValidMin(DataType dataType, string input)
        {
            double min;
            if (double.TryParse(input, out min))
            {
                double dataTypeMin = DataTypes.GetMin(dataType);
                double dataTypeMax = DataTypes.GetMax(dataType);
                if (min < dataTypeMin || min > dataTypeMax)
                    min = DataTypes.GetMin(dataType);
            }
            else
                min = DataTypes.GetMin(dataType);

            return min;
        }
        /// <summary>
        /// Mirrors GetValidMin but falls back to the type maximum. With a range of -32768..32767,
        /// "40000" gives 32767.
        /// </summary>
        private double GetValidMax(DataType dataType, string input)
        {
            double max;
            if (double.TryParse(input, out max))
            {
                double dataTypeMin = DataTypes.GetMin(dataType);
                double dataTypeMax = DataTypes.GetMax(dataType);
                if (max < dataTypeMin || max > dataTypeMax)
                    max = DataTypes.GetMax(dataType);
            }
            else
                max = DataTypes.GetMax(dataType);

            return max;
        }

        /// <summary>
        /// Sends all ids to the service in one call and relies on the returned status list having
        /// the same order as tags. Only rows the service confirms are removed and recorded in one
        /// ItemRemove group, which is pushed even when nothing was deleted.
        /// </summary>
        public void DeleteVMExtTag(List<VMExtTag> tags)
        {
            List<int> selectedTagIds = new List<int>();
            foreach (VMExtTag tag in tags)
                selectedTagIds.Add(tag.GetTagId());

            List<bool> lStatus = DeleteExternalTags(selectedTagIds);
            UndoableActions actions = new UndoableActions(ActionType.ItemRemove);

            for (int i = 0; i < lStatus.Count; i++)
            {
                if (lStatus[i] == true)
                {
                    _extTags.Remove(tags[i]);

                    UndoableAction action = new UndoableAction(tags[i], "delete tag");
                    actions.Add(action);
                }
            }
            _etUndoStack.Push(actions);
            _etRedoStack.Clear();
            
        }

        /// <summary>
        /// Every external-tag property change becomes its own single-entry ItemChange group holding
        /// the property name and old value. Each one clears the redo stack, so Undo steps back one
        /// property at a time.
        /// </summary>
        void tag_PropertyChanged(object sender, TagPropertyChangedEventArgs e)
        {
            VMExtTag tag = (VMExtTag)sender;
            UndoableAction action = new UndoableAction(tag, "property change", e.PropertyName, e.OldValue);

            UndoableActions actions = new UndoableActions(ActionType.ItemChange);

            actions.Add(action);

            _etUndoStack.Push(actions);
            _etRedoStack.Clear();
        }

        /// <summary>
        /// Same as tag_PropertyChanged, but records on the memory-tag stacks.
        /// </summary>
        void memTag_PropertyChanged(object sender, TagPropertyChangedEventArgs e)
        {
            VMMemTag tag = (VMMemTag)sender;
            UndoableAction action = new UndoableAction(tag, "property change", e.PropertyName, e.OldValue);
            UndoableActions actions = new UndoableActions(ActionType.ItemChange);
            actions.Add(action);
            _mtUndoStack.Push(actions);
            _mtRedoStack.Clear();
        }

        #endregion

        #region Memory Tag

        /// <summary>
        /// Like AddVMExtTag: the service creates an empty-named memory tag with its defaults, and
        /// the row is appended, selected and recorded as a one-item ItemAdd group.
        /// </summary>
        public void AddVMMemTag()
        {
            VMMemTag vmMemTag = CreateMemoryTag();
            _memTags.Add(vmMemTag);
            _memTagBinding.MoveLast();
            vmMemTag.TagPropertyChanged += new TagPropertyChangedEventHandler(memTag_PropertyChanged);

            UndoableAction action = new UndoableAction(vmMemTag, "add new memory tag");
            UndoableActions addActions = new UndoableActions(ActionType.ItemAdd);
            addActions.Add(action);

            _mtUndoStack.Push(addActions);
            _mtRedoStack.Clear();
        }

        /// <summary>
        /// Adds the tags the service accepts as one ItemAdd group on the memory stack. The count is
        /// checked against VMExtTag.KTagLimit, the same limit the external-tag batch uses.
        /// </summary>
        public void AddVMMemTags(List<VMMemTag> memTags)
        {
            UndoableActions actions = new UndoableActions(ActionType.ItemAdd);
            foreach (VMMemTag vmMemTag in memTags)
            {
                if (_memTags.Count >= VMExtTag.KTagLimit)
                    break;

                if (CreateMemoryTag(vmMemTag))
                {
                    _memTags.Add(vmMemTag);
                    _memTagBinding.MoveLast();
                    vmMemTag.TagPropertyChanged += new TagPropertyChangedEventHandler(memTag_PropertyChanged);
                    UndoableAction action = new UndoableAction(vmMemTag, "add new memory tag");
                    actions.Add(action);

                }
            }

            _mtUndoStack.Push(actions);
            _mtRedoStack.Clear();

        }

        /// <summary>
        /// As with AddVMRawExtTags, the count does not change during conversion, so the per-add
        /// limit is enforced inside AddVMMemTags.
        /// </summary>
        public void AddVMRawMemTags(List<List<string>> rawMemTags)
        {
            List<VMMemTag> vmMemTags = new List<VMMemTag>();
            foreach (var rawTag in rawMemTags)
            {
                if (_memTags.Count >= VMExtTag.KTagLimit)
                    break;

                VMMemTag vmMemTag = GetRawMemTag(rawTag);
                vmMemTags.Add(vmMemTag);
            }

            AddVMMemTags(vmMemTags);
        }

        /// <summary>
        /// Builds one memory tag from a row of strings, matching values to VMMemTagProperty
        /// indexes. Values that are missing or fail to parse fall back to the defaults below.
        /// </summary>
        private VMMemTag GetRawMemTag(List<string> rawTag)
        {
            // If there is anything wrong with the tag,
            // just set it empty, cuz we cannot rely
            // on user to fix all

            int KUNDEFINED = 5;
            // Only the first five columns are read. A shorter row leaves the remaining properties
            // at their defaults.
            int tagDefinitionLength = rawTag.Count > KUNDEFINED ? KUNDEFINED : rawTag.Count;

            // Some Temp Value, to help us easy to define default
            string name = "";
            DataType dataType = DataType.int16;

            var retentive = false;
            // InitialValue stays null when the row has no initial-value column, and the tag is
            // built with null in that case.
            var initialVal = (object) null;

            string description = "";

            for (int i = 0; i < tagDefinitionLength; i++)
            {
                string tagProperty = rawTag[i];
                if (i == (int)VMMemTagProperty.Name)
                {
                    name = tagProperty;
                }
                else if (i == (int)VMMemTagProperty.Type)
                {
                    dataType = DataTypes.FromDesc(tagProperty);
                    if (dataType == DataType.unsupported)
                        dataType = DataType.int16;
                }
                else if (i == (int)VMMemTagProperty.Retentive)
                {
                    bool tempRetentive;
                    if (Boolean.TryParse(tagProperty, out tempRetentive))
                        retentive = tempRetentive;
                }
                else if (i == (int)VMMemTagProperty.InitialValue)
                {
                    // Converts the text using the type parsed so far, so the Type column must have
                    // a lower index for the value to match the final type.
                    initialVal = GetValidObjValue(dataType, tagProperty);
                }
                else // i == (int)VMMemTagProperty.Description
                {
                    description = tagProperty;
                }
            }

            var vmMemTag = new VMMemTag(0, name, dataType, retentive, initialVal, description);
            return vmMemTag;
        }

        /// <summary>
        /// Produces a boxed value for a memory tag's initial value: bool for Boolean, the raw text
        /// for String, double for real, and long for every other type. A bad value becomes false or
        /// 0 instead of failing.
        /// </summary>
        private object GetValidObjValue(DataType dataType, string input)
        {
            object value;
            // Boolean input that Boolean.TryParse rejects, such as "1", yields false.
            if(dataType == DataType.Boolean)
            {
                value = false;
                bool newVal;
                if (Boolean.TryParse(input, out newVal))
                    value = newVal;
            }
            else if(dataType == DataType.String)
                value = input;
            else if( dataType == DataType.real)
            {
                double realValue;
                if (double.TryParse(input, out realValue))
                {
                    double dataTypeMin = DataTypes.GetMin(dataType);
                    double dataTypeMax = DataTypes.GetMax(dataType);
                    // A parsed real outside the type's range is replaced by 0, not clamped to the
                    // nearest bound.
                    if (realValue < dataTypeMin || realValue > dataTypeMax)
                        realValue = 0;
                }
                // When TryParse fails it sets realValue to 0, so unparsable text also stores 0.
                value = realValue;
            }
            else
            {
                // Integer types are parsed as long and checked against the type range as doubles.
                // For a range of 0..255, "300" gives 0 and "-1" gives 0. As with the real case,
                // unparsable text yields 0.
                long integerValue;
                if (long.TryParse(input, out integerValue))
                {
                    double dataTypeMin = DataTypes.GetMin(dataType);
                    double dataTypeMax = DataTypes.GetMax(dataType);
                    if (integerValue < dataTypeMin || integerValue > dataTypeMax)
                        integerValue = 0;
                }
                value = integerValue;
            }
            
            return value;
        }

        /// <summary>
        /// Memory-tag counterpart of DeleteVMExtTag. It depends on the same index alignment between
        /// tags and the service's status list.
        /// </summary>
        public void DeleteVMMemTag(List<VMMemTag> tags)
        {
            List<int> selectedTagIds = new List<int>();
            foreach (VMMemTag tag in tags)
                selectedTagIds.Add(tag.GetTagId());

            List<bool> lStatus = DeleteMemoryTags(selectedTagIds);
            UndoableActions actions = new UndoableActions(ActionType.ItemRemove);

            for (int i = 0; i < lStatus.Count; i++)
            {
                if (lStatus[i] == true)
                {
                    _memTags.Remove(tags[i]);

                    UndoableAction action = new UndoableAction(tags[i], "delete tag");
                    actions.Add(action);
                }
            }
            _mtUndoStack.Push(actions);
            _mtRedoStack.Clear();
        }

        #endregion

        #region Undo / RedoTagChanges

        #region Properties

        /// <summary>
        /// Returns a new copy of DataTypes.DescList on each read, so callers can change the list
        /// without affecting the shared descriptions.
        /// </summary>
        public List<string> ValidDataTypes
        {
            get
            {
                List<string> validDataTypes = new List<string>(DataTypes.DescList);
                return validDataTypes;
            }
        }

        public List<string> ValidAccessTypes
        {
            get { return _accessType; }
        }

        #region Undo / Redo Function

        /// <summary>
        /// Any tagType other than the two recognized strings returns false.
        /// </summary>
        public bool CanUndo(string tagType)
        {
            bool returnvalue = false;
            
            if (tagType == "ExternalTag")
            {
                if (_etUndoStack.Count > 0)
                    returnvalue = true;
            }
            else if (tagType == "MemoryTag")
            {
                if (_mtUndoStack.Count > 0)
                    returnvalue = true;
            }

            return returnvalue;
        }

        public bool CanRedo(string tagType)
        {
            bool returnvalue = false;

            if (tagType == "ExternalTag")
            {
                if (_etRedoStack.Count > 0)
                    returnvalue = true;
            }
            else if (tagType == "MemoryTag")
            {
                if (_mtRedoStack.Count > 0)
                    returnvalue = true;
            }

            return returnvalue;
        }


        /// <summary>
        /// Undo and Redo select the stack pair by tagType and silently ignore unrecognized values.
        /// </summary>
        public void Undo(string tagType)
        {
            if (tagType == "ExternalTag")
                UndoTagChanges(_etUndoStack, _etRedoStack);
            else if (tagType == "MemoryTag")
                UndoTagChanges(_mtUndoStack, _mtRedoStack);
        }

        public void Redo(string tagType)
        {
            if (tagType == "ExternalTag")
                RedoTagChanges(_etUndoStack, _etRedoStack);
            else if (tagType == "MemoryTag")
                RedoTagChanges(_mtUndoStack, _mtRedoStack);

        }

        #endregion

        /// <summary>
        /// Pops one group and reverses it. Adds are undone by deleting and removes by recreating,
        /// and the same group object moves to the redo stack, so redoing replays it the other way.
        /// </summary>
        public void UndoTagChanges(Stack<UndoableActions> undoStack, Stack<UndoableActions> redoStack)
        {
            if (undoStack.Count > 0)
            {
                UndoableActions actions = undoStack.Pop();
                switch (actions.Type)
                {
                    case ActionType.ItemAdd:
                        {
                            UndoAdds(actions);
                            redoStack.Push(actions);
                        }
                        break;
                    case ActionType.ItemRemove:
                        {
                            UndoRemoves(actions);
                            redoStack.Push(actions);
                        }
                        break;
                    case ActionType.ItemChange:
                        {
                            // A property change is reversed by writing the stored old values back.
                            // The values captured while doing so form a new group, so redo
                            // restores them.
                            UndoableActions reverseChangeActions = UndoPropertyChanges(actions);
                            redoStack.Push(reverseChangeActions);
                        }
                        break;
                    // The popped group is the closing paste marker. UndoPasteOperation consumes
                    // everything down to the opening marker.
                    case ActionType.ItemPaste:
                        {
                            UndoPasteOperation(undoStack, redoStack);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of UndoTagChanges: RedoAdds recreates tags, RedoRemoves deletes them, and
        /// property groups go through UndoPropertyChanges with the roles of the stacks swapped.
        /// </summary>
        public void RedoTagChanges(Stack<UndoableActions> undoStack, Stack<UndoableActions> redoStack)
        {
            if (redoStack.Count > 0)
            {
                UndoableActions actions = redoStack.Pop();
                switch (actions.Type)
                {
                    case ActionType.ItemAdd:
                        {
                            RedoAdds(actions);
                            undoStack.Push(actions);
                        }
                        break;
                    case ActionType.ItemRemove:
                        {
                            RedoRemoves(actions);
                            undoStack.Push(actions);
                        }
                        break;
                    case ActionType.ItemChange:
                        {
                            UndoableActions reverseChangeActions = UndoPropertyChanges(actions);
                            undoStack.Push(reverseChangeActions);
                        }
                        break;
                    case ActionType.ItemPaste:
                        {
                            RedoPasteOperation(undoStack, redoStack);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        #region Paste tag undo

        /// <summary>
        /// Rebuilds a paste from the redo stack. It pushes a marker on the undo stack, replays
        /// entries until it pops the second redo marker, and closes with another undo marker, so
        /// the undo side stays bracketed.
        /// </summary>
        private void RedoPasteOperation(Stack<UndoableActions> undoStack, Stack<UndoableActions> redoStack)
        {
            UndoableActions parentActions = new UndoableActions(ActionType.ItemPaste);
            UndoableActions childActions = new UndoableActions(ActionType.ItemPaste);
            undoStack.Push(parentActions);
            while (true)
            {
                // UndoPasteOperation pushed its entries in reverse, so popping here replays them
                // in the original paste order.
                UndoableActions actions = redoStack.Pop();
                if (actions.Type == ActionType.ItemPaste)
                {
                    undoStack.Push(childActions);
                    return;
                }

                foreach (UndoableAction act in actions)
                {
                    if (act.Desc == "property change")
                    {
                        object value = UndoPropertyChange(act.Content, act.PropertyName, act.PropertyValue);

                        UndoableAction undoRecord = new UndoableAction(act.Content, "property change",
                            act.PropertyName, value);

                        UndoableActions changeActions = new UndoableActions(ActionType.ItemChange);

                        changeActions.Add(undoRecord);

                        undoStack.Push(changeActions);
                    }
                    else
                    {
                        // Recreating gives the tag a new service id, which CreateExternalTag
                        // stores on the same object. Later entries that refer to this object
                        // therefore act on the new id. Each recreated tag is recorded as an
                        // ItemRemove group whose entry is not a property change, so a later paste
                        // undo deletes it.
                        if (typeof(VMExtTag) == act.Content.GetType()
                            && CreateExternalTag((VMExtTag)act.Content))
                        {
                            _extTags.Add((VMExtTag) act.Content);
                            _extTagBinding.MoveLast();

                            UndoableActions addRecord = new UndoableActions(ActionType.ItemRemove);
                            UndoableAction action = new UndoableAction((VMExtTag)act.Content, "delete tag");
                            addRecord.Add(action);

                            undoStack.Push(addRecord);
                        }

                        if (typeof(VMMemTag) == act.Content.GetType()
                            && CreateMemoryTag((VMMemTag)act.Content))
                        {
                            _memTags.Add((VMMemTag)act.Content);
                            _memTagBinding.MoveLast();

                            UndoableActions removeRecord = new UndoableActions(ActionType.ItemRemove);
                            UndoableAction action = new UndoableAction((VMMemTag)act.Content, "delete tag");
                            removeRecord.Add(action);
                            undoStack.Push(removeRecord);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses a paste: it pushes a marker on the redo stack, undoes entries until it pops the
        /// opening ItemPaste marker, and then pushes a closing redo marker. This consumes exactly
        /// one bracketed paste from the undo stack.
        /// </summary>
        private void UndoPasteOperation(Stack<UndoableActions> undoStack, Stack<UndoableActions> redoStack)
        {
            UndoableActions parentActions = new UndoableActions(ActionType.ItemPaste);
            UndoableActions childActions = new UndoableActions(ActionType.ItemPaste);
            redoStack.Push(parentActions);
            while (true)
            {
                // Entries come off in reverse order, so the latest changes are undone first.
                // Pushing each reversal onto the redo stack reverses the order again for redo.
                UndoableActions actions = undoStack.Pop();
                if (actions.Type == ActionType.ItemPaste)
                {
                    redoStack.Push(childActions);
                    return;
                }

                foreach (UndoableAction act in actions)
                {
                    if (act.Desc == "property change")
                    {
                        // Restores the old value and records the value it replaced, so
                        // RedoPasteOperation can apply it again.
                        object value = UndoPropertyChange(act.Content, act.PropertyName, act.PropertyValue);

                        UndoableAction redoRecord = new UndoableAction(act.Content, "property change",
                            act.PropertyName, value);

                        UndoableActions changeActions = new UndoableActions(ActionType.ItemChange);

                        changeActions.Add(redoRecord);

                        redoStack.Push(changeActions);
                    }
                    else
                    {
                        // Any entry that is not a property change stands for a created tag, so
                        // undoing it deletes that tag by its current id.
                        List<int> selectedTagIds = new List<int>();
                        selectedTagIds.Add(act.Content.GetTagId());

                        if (typeof(VMExtTag) == act.Content.GetType())
                        {
                            List<bool> lStatus = DeleteExternalTags(selectedTagIds);

                            if (lStatus[0])
                            {
                                _extTags.Remove((VMExtTag)act.Content);
                            }
                            // The original entry is recorded for redo whether or not the service
                            // confirmed the delete.
                            UndoableActions removeRecord = new UndoableActions(ActionType.ItemAdd);
                            removeRecord.Add(act);

                            redoStack.Push(removeRecord);
                        }

                        if (typeof(VMMemTag) == act.Content.GetType())
                        {
                            List<bool> lStatus = DeleteMemoryTags(selectedTagIds);

                            if (lStatus[0])
                            {
                                _memTags.Remove((VMMemTag)act.Content);
                            }

                            UndoableActions removeRecord = new UndoableActions(ActionType.ItemAdd);
                            removeRecord.Add(act);
                            redoStack.Push(removeRecord);
                        }
                    }
                }
            }
        }

        #endregion

        #region Property Change Undo

        /// <summary>
        /// Reverses a group of property changes, one entry at a time, and returns a new ItemChange
        /// group that would reverse them again. Undo and Redo both use it, each sending the result
        /// to the opposite stack.
        /// </summary>
        private UndoableActions UndoPropertyChanges(UndoableActions actions)
        {
            UndoableActions reverseActions = new UndoableActions(ActionType.ItemChange);
            foreach (UndoableAction act in actions)
            {
                object value = UndoPropertyChange(act.Content, act.PropertyName, act.PropertyValue);

                UndoableAction reverseAct = new UndoableAction(act.Content, "property change",
                    act.PropertyName, value);

                reverseActions.Add(reverseAct);
            }
            return reverseActions;
        }

        /// <summary>
        /// Pushes the stored value to the service first and updates the view-model tag only if the
        /// service accepts it. The result of SetValue is returned for the opposite stack. When the
        /// service is missing or refuses, or the tag type is not matched, null is returned and the
        /// tag is left unchanged.
        /// </summary>
        private object UndoPropertyChange(VMTagBase target, string propertyName, object oldValue)
        {
            object redoValue = null;

            // The service is fetched from the package here on each call rather than taken from
            // _tagService.
            var pvcBridgeServices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
            bool returnvalue = false;

            if (typeof (VMExtTag) == target.GetType())
            {
                if (pvcBridgeServices != null)
                    returnvalue = pvcBridgeServices.SetExternalTagProperty(target.GetTagId(), propertyName, oldValue);
            }
            else if (typeof (VMMemTag) == target.GetType())
            {
                if (pvcBridgeServices != null)
                    returnvalue = pvcBridgeServices.SetMemoryTagProperty(target.GetTagId(), propertyName, oldValue);
            }

            if (returnvalue)
                redoValue = target.SetValue(propertyName, oldValue);

            return redoValue;
        }

        #endregion

        #region Create/Remove Tag Undo

        /// <summary>
        /// Undoing an add deletes each tag in the group through the service.
        /// </summary>
        private void UndoAdds(UndoableActions actions)
        {
            foreach (UndoableAction act in actions)
                UndoAdd(act.Content);
        }

        /// <summary>
        /// Deletes a single tag by its current id. The list row is removed only when the one status
        /// returned is true, and a null target is ignored.
        /// </summary>
        private void UndoAdd(VMTagBase target)
        {
            if (target == null)
                return;

            List<int> selectedTagIds = new List<int>();
            selectedTagIds.Add(target.GetTagId());

            if (typeof(VMExtTag) == target.GetType())
            {
                List<bool> lStatus = DeleteExternalTags(selectedTagIds);
                if (lStatus[0])
                    _extTags.Remove((VMExtTag)target);
            }
            if (typeof(VMMemTag) == target.GetType())
            {
                List<bool> lStatus = DeleteMemoryTags(selectedTagIds);
                if (lStatus[0])
                    _memTags.Remove((VMMemTag)target);
            }
        }

        private void UndoRemoves(UndoableActions actions)
        {
            foreach (UndoableAction act in actions)
                UndoRemove(act.Content);
        }

        /// <summary>
        /// Recreates a deleted tag through the service, which assigns a new id, and appends the row
        /// only if creation succeeds. The tag is not re-subscribed to its change handler here.
        /// </summary>
        private void UndoRemove(VMTagBase target)
        {
            if (target == null)
                return;

            if (typeof(VMExtTag) == target.GetType())
            {
                if (CreateExternalTag((VMExtTag)target))
                {
                    _extTags.Add((VMExtTag)target);
                    _extTagBinding.MoveLast();
                }
            }
            else if (typeof(VMMemTag) == target.GetType())
            {
                if (CreateMemoryTag((VMMemTag)target))
                {
                    _memTags.Add((VMMemTag)target);
                    _memTagBinding.MoveLast();
                }
            }
        }


        private void RedoAdds(UndoableActions actions)
        {
            foreach (UndoableAction act in actions)
                RedoAdd(act.Content);
        }


        /// <summary>
        /// Redoing an add is the same operation as undoing a removal: the tag is recreated.
        /// </summary>
        private void RedoAdd(VMTagBase target)
        {
            UndoRemove(target);
        }


        private void RedoRemoves(UndoableActions actions)
        {
            foreach (UndoableAction act in actions)
                RedoRemove(act.Content);
        }

        /// <summary>
        /// Redoing a removal is the same operation as undoing an add: the tag is deleted again.
        /// </summary>
        private void RedoRemove(VMTagBase target)
        {
            UndoAdd(target);
        }

        #endregion
        #endregion

        #endregion

        #region Convert and Create & Remove tag from Runtime service

        /// <summary>
        /// Asks the service for a new tag named "new tag" and reads it back, so the view-model gets
        /// the id and any name or defaults the service applied. It returns null when the service
        /// refuses.
        /// </summary>
        private VMExtTag CreateExternalTag()
        {
            ExternalTag extTag = new ExternalTag();
            extTag.Name = "new tag";
            int tagId;
            bool returnvalue = _tagService.AddExternalTag(extTag, out tagId);
            VMExtTag vmExtTag = null;
            if (returnvalue)
            {
                _tagService.GetExternalTag(tagId, out extTag);
                vmExtTag = ConvertToVMExtTag(extTag);
            }
            return vmExtTag;
        }

        /// <summary>
        /// Builds a service record from the view-model tag and adds it as a one-item batch. On
        /// success it writes the new id and the final name back into vmTag, which is why callers
        /// reuse the same object afterwards.
        /// </summary>
        private bool CreateExternalTag(VMExtTag vmTag)
        {
            ExternalTag extTag = new ExternalTag();

            string name = vmTag.Name;
            int updateRate = vmTag.UpdateRate;
            bool scaling = vmTag.Scaling;
            // Maps the display strings back to codes. Any string other than Write or ReadWrite is
            // sent as reading.
            int accessType = (int)AccessTypeEnum.MvDE_Reading;
            if (vmTag.AccessType == PVcTagEditorPkgStrRes.Write)
                accessType = (int)AccessTypeEnum.MvDE_Writing;
            else if (vmTag.AccessType == PVcTagEditorPkgStrRes.ReadWrite)
                accessType = (int)AccessTypeEnum.MvDE_ReadingWriting;
            string address = vmTag.Address;
            string controller = vmTag.Controller;
            string description = vmTag.Description;
            float rawMin = vmTag.RawMin;
            float rawMax = vmTag.RawMax;
            float scaledMin = vmTag.ScaledMin;
            float scaledMax = vmTag.ScaledMax;

            DataType dataType = DataTypes.FromDesc(vmTag.Type);
            int dataTypeRT = DataTypes.GetRuntimeDataType(dataType);

            double minValue = vmTag.MinValue;
            double maxValue = vmTag.MaxValue;


           extTag.Name = name;
           extTag.UpdateRate = updateRate;
           extTag.AccessType = accessType;
           extTag.DataType = dataTypeRT;

           // Boolean and String tags are sent with null range and scaling fields and scaling
           // turned off, so their view-model range values are dropped.
           if(dataType == DataType.Boolean || dataType == DataType.String)
           {
               extTag.MinValue = null;
               extTag.MaxValue = null;
               extTag.Scaling = false;
               extTag.RawMin = null;
               extTag.RawMax = null;
               extTag.ScaledMin = null;
               extTag.ScaledMax = null;
           }
           else
           {
               extTag.MinValue = minValue;
               extTag.MaxValue = maxValue;
               extTag.Scaling = scaling;
               extTag.RawMin = rawMin;
               extTag.RawMax = rawMax;
               extTag.ScaledMin = scaledMin;
               extTag.ScaledMax = scaledMax;
           }
           extTag.Address = address;
           extTag.Controller = controller;
           extTag.Description = description;


            List<ExternalTag> listExtTags = new List<ExternalTag>();
            listExtTags.Add(extTag);
            List<int> resultingTagIds;
            _tagService.AddExternalTags(listExtTags, out resultingTagIds);

            // An id of 0 in the result means the service did not create the tag.
            int returnvalue = resultingTagIds[0];
            bool bReturnValue = returnvalue == 0 ? false : true;
            if (bReturnValue)
            {
                vmTag.SetTagId(returnvalue);
                ExternalTag temp;
                _tagService.GetExternalTag(returnvalue, out temp);
                // The service may change the requested name, and copying it back keeps the grid in
                // line with the service.
                if (vmTag.Name != temp.Name)
                    vmTag.Name = temp.Name;

            }

            return bReturnValue;
        }

        /// <summary>
        /// Memory-tag counterpart of the parameterless CreateExternalTag. It requests a tag with an
        /// empty name and returns null when the service refuses.
        /// </summary>
        private VMMemTag CreateMemoryTag()
        {
            MemoryTag memTag = new MemoryTag();
            memTag.Name = "";
            int tagId;
            bool returnvalue = _tagService.AddMemoryTag(memTag, out tagId);
            VMMemTag vmMemTag = null;
            if (returnvalue)
            {
                _tagService.GetMemoryTag(tagId, out memTag);
                vmMemTag = ConvertToVMMemTag(memTag);
            }
            return vmMemTag;
        }

        /// <summary>
        /// Adds one memory tag through the service. As with external tags, an id of 0 means
        /// refused, and on success the id and any name the service changed are written back into
        /// vmTag.
        /// </summary>
        private bool CreateMemoryTag(VMMemTag vmTag)
        {
            MemoryTag memTag = new MemoryTag();

            string name = vmTag.Name;
            DataType dataType = DataTypes.FromDesc(vmTag.Type);
            int dataTypeRT = DataTypes.GetRuntimeDataType(dataType);
            bool retentive = vmTag.Retentive;
            object initialValue = vmTag.InitialValue;


            memTag.Name = name;
            memTag.Retentive = retentive;
            memTag.DataType = dataTypeRT;
            memTag.InitialValue = initialValue;
            memTag.Description = vmTag.Description;


            List<MemoryTag> listMemTags = new List<MemoryTag> { memTag };
            List<int> resultingTagIds;
            _tagService.AddMemoryTags(listMemTags, out resultingTagIds);
            int returnvalue = resultingTagIds[0];
            bool bReturnValue = returnvalue == 0 ? false : true;
            MemoryTag temp = null;

            if (bReturnValue)
            {
                vmTag.SetTagId(returnvalue);
                _tagService.GetMemoryTag(returnvalue, out temp);
                if (vmTag.Name != temp.Name)
                    vmTag.Name = temp.Name;
                
            }

            return bReturnValue;
        }

        /// <summary>
        /// Converts a service record into a view-model tag. Null raw and scaled bounds become 0,
        /// and null min and max become defaults for the runtime type.
        /// </summary>
        public VMExtTag ConvertToVMExtTag(ExternalTag extTag)
        {
            string name = extTag.Name;
            int updateRate = extTag.UpdateRate;
            bool scaling = extTag.Scaling;
            string accessType = PVcTagEditorPkgStrRes.Read;
            if (extTag.AccessType == (int)AccessTypeEnum.MvDE_Writing)
                accessType = PVcTagEditorPkgStrRes.Write;
            else if (extTag.AccessType == (int)AccessTypeEnum.MvDE_ReadingWriting)
                accessType = PVcTagEditorPkgStrRes.ReadWrite;
            float rawMin = extTag.RawMin == null ? 0 : extTag.RawMin.Value;
            float rawMax = extTag.RawMax == null ? 0 : extTag.RawMax.Value;
            float scaledMin = extTag.ScaledMin == null ? 0 : extTag.ScaledMin.Value;
            float scaledMax = extTag.ScaledMax == null ? 0 : extTag.ScaledMax.Value;

            int dataTypeRT = extTag.DataType;
            DataType dataType = DataTypes.GetDataType(dataTypeRT);

            // For example, an MvVT_UI2 tag with no stored range gets 0..65535, an MvVT_R4 tag gets
            // -9999999..9999999, and a type not listed in the switch gets 0..0.
            double minValue = UpdateNullToDefaultValueForMin(extTag.MinValue, dataTypeRT);
            double maxValue = UpdateNullToDefaultValueForMax(extTag.MaxValue, dataTypeRT);

            string address = extTag.Address;
            string controller = extTag.Controller;
            string description = extTag.Description;
            int id = extTag.Id;


            VMExtTag vmExtTag = new VMExtTag(id, name, dataType, controller, address, description, accessType, 
                updateRate, scaling, minValue, maxValue, rawMin, rawMax, scaledMin, scaledMax);
            return vmExtTag;
        }

        /// <summary>
        /// Returns the stored maximum when it has a value. Only when it is null is the default for
        /// the runtime variant type chosen, and types without a case get 0.
        /// </summary>
        private double UpdateNullToDefaultValueForMax(double? maxValueRT, int dataType)
        {
            double maxValue = maxValueRT == null ? 0 : maxValueRT.Value;
            VarTypeEnum varType = (VarTypeEnum)dataType;
            if (maxValueRT == null)
            {
                switch (varType)
                {
                    case VarTypeEnum.MvVT_I1: maxValue = 127;
                        break;
                    case VarTypeEnum.MvVT_I2: maxValue = (double)Int16.MaxValue;
                        break;
                    case VarTypeEnum.MvVT_I4: maxValue = Int32.MaxValue;
                        break;
                    case VarTypeEnum.MvVT_UI1: maxValue = 255;
                        break;
                    case VarTypeEnum.MvVT_UI2: maxValue = UInt16.MaxValue;
                        break;
                    case VarTypeEnum.MvVT_UI4: maxValue = UInt32.MaxValue;
                        break;
                    case VarTypeEnum.MvVT_R4: maxValue = 9999999;
                        break;
                    default:
                        maxValue = 0;
                        break;
                }
            }

            return maxValue;
        }

        /// <summary>
        /// Counterpart of UpdateNullToDefaultValueForMax for the minimum. Unsigned types and
        /// unlisted types default to 0.
        /// </summary>
        private double UpdateNullToDefaultValueForMin(double? minValueRT, int dataType)
        {
            double minValue = minValueRT == null ? 0 : minValueRT.Value;
            VarTypeEnum varType = (VarTypeEnum)dataType;
            if (minValueRT == null)
            {
                switch (varType)
                {
                    case VarTypeEnum.MvVT_I1: minValue = -128;
                        break;
                    case VarTypeEnum.MvVT_I2: minValue = (double)Int16.MinValue;
                        break;
                    case VarTypeEnum.MvVT_I4: minValue = Int32.MinValue;
                        break;
                    case VarTypeEnum.MvVT_UI1: minValue = 0;
                        break;
                    case VarTypeEnum.MvVT_UI2: minValue = 0;
                        break;
                    case VarTypeEnum.MvVT_UI4: minValue = 0;
                        break;
                    case VarTypeEnum.MvVT_R4: minValue = -9999999;
                        break;
                    default:
                        minValue = 0;
                        break;
                }
            }

            return minValue;
        }

        /// <summary>
        /// Returns the service's per-id status list, expected in the same order as tagIds. Callers
        /// index it by position and read element 0 for single deletes.
        /// </summary>
        private List<bool> DeleteExternalTags(List<int> tagIds)
        {
            List<bool> lStatus;
            _tagService.DeleteExternalTags(tagIds, out lStatus);
            return lStatus;
        }

        private List<bool> DeleteMemoryTags(List<int> tagIds)
        {
            List<bool> lStatus;
            _tagService.DeleteMemoryTags(tagIds, out lStatus);
            return lStatus;
        }


       /// <summary>
       /// Copies a memory-tag record field by field. The runtime data type code is mapped through
       /// DataTypes.GetDataType.
       /// </summary>
       public VMMemTag ConvertToVMMemTag(MemoryTag memTag)
       {
           int id = memTag.Id;
           string name = memTag.Name;
           int dataTypeRT = memTag.DataType;
           DataType dataType = DataTypes.GetDataType(dataTypeRT);
           bool retentive = memTag.Retentive;
           object initialValue = memTag.InitialValue;
           string description = memTag.Description;
           
           VMMemTag vmMemTag = new VMMemTag(id, name, dataType, retentive, initialValue, description);
           return vmMemTag;
       }


       /// <summary>
       /// The read tag name becomes the row name and the write tag name its value. The description
       /// comes from the caption lookup and is empty for unknown captions, and access codes map to
       /// display strings with Read as the fallback.
       /// </summary>
       private VMGlobalConn ConvertToVMGlobalConn(GlobalConnection conn)
       {
           int id = conn.Id;
           string name = conn.ReadTagName;
           string value = conn.WriteTagName;
           string description = string.Empty;
           if (_globalConnCaptionLookup.ContainsKey(conn.Caption))
           {
               description = ResourceHelper.GetString(typeof(PVcTagEditorPkgStrRes), _globalConnCaptionLookup[conn.Caption]);
           }
           string accessType = PVcTagEditorPkgStrRes.Read;
           if (conn.AccessType == (int)AccessTypeEnum.MvDE_Writing)
               accessType = PVcTagEditorPkgStrRes.Write;
           else if (conn.AccessType == (int)AccessTypeEnum.MvDE_ReadingWriting)
               accessType = PVcTagEditorPkgStrRes.ReadWrite;

           VMGlobalConn vmGConn = new VMGlobalConn(id, name, value, description, accessType);
           return vmGConn;
       }

       /// <summary>
       /// Builds a service record carrying the tag's current id with the same mapping
       /// CreateExternalTag uses, including null ranges for Boolean and String, but it does not
       /// call the service.
       /// </summary>
       public ExternalTag ConvertToExternalTag(VMExtTag vmExtTag)
       {
           ExternalTag extTag = new ExternalTag();
           int tagid = vmExtTag.GetTagId();
           string name = vmExtTag.Name;
           int updateRate = vmExtTag.UpdateRate;
           bool scaling = vmExtTag.Scaling;
           int accessType = (int)AccessTypeEnum.MvDE_Reading;
           if (vmExtTag.AccessType == PVcTagEditorPkgStrRes.Write)
               accessType = (int)AccessTypeEnum.MvDE_Writing;
           else if (vmExtTag.AccessType == PVcTagEditorPkgStrRes.ReadWrite)
               accessType = (int)AccessTypeEnum.MvDE_ReadingWriting;
           string address = vmExtTag.Address;
           string controller = vmExtTag.Controller;
           string description = vmExtTag.Description;
           float rawMin = vmExtTag.RawMin;
           float rawMax = vmExtTag.RawMax;
           float scaledMin = vmExtTag.ScaledMin;
           float scaledMax = vmExtTag.ScaledMax;

           DataType dataType = DataTypes.FromDesc(vmExtTag.Type);
           int dataTypeRT = DataTypes.GetRuntimeDataType(dataType);

           double minValue = vmExtTag.MinValue;
           double maxValue = vmExtTag.MaxValue;

           extTag.Id = tagid;
           extTag.Name = name;
           extTag.UpdateRate = updateRate;
           extTag.AccessType = accessType;
           extTag.DataType = dataTypeRT;

           if (dataType == DataType.Boolean || dataType == DataType.String)
           {
               extTag.MinValue = null;
               extTag.MaxValue = null;
               extTag.Scaling = false;
               extTag.RawMin = null;
               extTag.RawMax = null;
               extTag.ScaledMin = null;
               extTag.ScaledMax = null;
           }
           else
           {
               extTag.MinValue = minValue;
               extTag.MaxValue = maxValue;
               extTag.Scaling = scaling;
               extTag.RawMin = rawMin;
               extTag.RawMax = rawMax;
               extTag.ScaledMin = scaledMin;
               extTag.ScaledMax = scaledMax;
           }
           extTag.Address = address;
           extTag.Controller = controller;
           extTag.Description = description;

           return extTag;
       }

       /// <summary>
       /// Builds a memory-tag service record with the current id and the runtime data type code,
       /// without calling the service.
       /// </summary>
       public MemoryTag ConvertToMemoryTag(VMMemTag vmMemTag)
       {
           MemoryTag memTag = new MemoryTag();
           int tagid = vmMemTag.GetTagId();
           string name = vmMemTag.Name;

           DataType dataType = DataTypes.FromDesc(vmMemTag.Type);
           int dataTypeRT = DataTypes.GetRuntimeDataType(dataType);
           bool retentive = vmMemTag.Retentive;
           object initialValue = vmMemTag.InitialValue;

           memTag.Id = tagid;
           memTag.Name = name;
           memTag.Retentive = retentive;
           memTag.DataType = dataTypeRT;
           memTag.InitialValue = initialValue;
           memTag.Description =vmMemTag.Description;

           return memTag;
       }
#endregion

        #region Check Tag is Duplicated

        /// <summary>
        /// Counts incoming tags whose name matches any existing row, ignoring case. Duplicate
        /// incoming names are each counted, so two incoming "Pump" tags that match add 2.
        /// </summary>
        public int GetSameNameTagsCount(ICollection<VMExtTag> vmExtTags)
        {
            var count = 0;
            foreach (var vmExtTag in vmExtTags)
            {
                if (_extTags.Any(extTag => extTag.Name.Equals(vmExtTag.Name, StringComparison.OrdinalIgnoreCase)))
                    count++;
            }
            return count;
        }
        #endregion

        #region Destructor
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only the managed BindingSource objects are released. Each field is set to null
        /// afterwards, so the binding-source properties return null once the object is disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.
                if (_extTagBinding != null)
                {
                    _extTagBinding.Dispose();
                    _extTagBinding = null;
                }

                if (_memTagBinding != null)
                {
                    _memTagBinding.Dispose();
                    _memTagBinding = null;
                }

                if (_sysTagBinding != null)
                {
                    _sysTagBinding.Dispose();
                    _sysTagBinding = null;
                }

                if (_globalConnBinding != null)
                {
                    _globalConnBinding.Dispose();
                    _globalConnBinding = null;
                }
            }
        }

        /// <summary>
        /// Runs the managed cleanup and tells the runtime that no finalizer call is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

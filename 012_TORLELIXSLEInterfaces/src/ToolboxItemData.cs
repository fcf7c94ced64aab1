/*
 * Copies one function block definition into flat, serializable properties, together with a catalog
 * ID, the firmware revision as text and the current process ID. The constructor copies from an
 * IFunctionBlock. GetObjectData always writes FunctionGroup and IsDragable, and writes the other
 * fields only when IsDragable is true; the serialization constructor reads them back under the
 * same keys and the same condition. CanDroppedOn first rejects items stamped by another process,
 * then matches lanes. CreateToolboxItem builds a fresh item by looking up the definition again
 * through the ISLEDataManager service, using the stored revision text.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Collections.Generic;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using System.Drawing;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Represents a toolbox item which could be dragged to "Drag here to create a SMF block" -control
    /// or UI logic lanes in safety logic editor.
    /// </summary>
    [Serializable]
    public class ToolboxItemData : ISerializable
    {
        /// <summary>
        /// The ID of the process that loaded this type, set once by the static constructor. Both
        /// the instance constructor and CanDroppedOn compare against it.
        /// </summary>
        private static int processID_;
        static ToolboxItemData()
        {
            var process = Process.GetCurrentProcess();
            processID_ = process.Id;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="catalogID"></param>
        /// <param name="fmRev"></param>
        /// <param name="functionBlock"></param>
        public ToolboxItemData(string catalogID, MajorMinorRevision fmRev, IFunctionBlock functionBlock)
        {
            // The revision is kept as a string. CreateToolboxItem parses it back with new
            // MajorMinorRevision(string), so ToString and that constructor must round-trip.
            FWRevision = fmRev.ToString();
            // Stamps the item with this process. CanDroppedOn returns false for any item whose
            // ProcessID differs, such as one deserialized from data another process wrote.
            ProcessID = processID_;
            FunctionGroup = functionBlock.GroupTag;
            CatalogID = catalogID;
            FunctionType = functionBlock.FirmwareType;
            UniqueId = functionBlock.UniqueId;
            ShowInToolbox = functionBlock.ShowInToolbox;
            DefaultAliasPrefix = functionBlock.DefaultAliasPrefix;
            AllowManualConnect = functionBlock.AllowManualConnect;
            FBCategory = functionBlock.Category;
            FunctionTargetCount = functionBlock.FunctionTargetCount;
            InputsType = functionBlock.InputsType;

            // Every item built from a definition is dragable. That makes GetObjectData write the
            // full field set for it.
            IsDragable = true;
            InputPinCount = functionBlock.InputCount;
            InputTerminalTypes = functionBlock.InputTerminalTypes;
            PulseTestingTypes = functionBlock.PulseTestingTypes;
            DefaultPulseTestingType = functionBlock.DefaultPulseTestingType;
            InputPinLabels = functionBlock.InputPinLabels;
            OutputPinLabels = functionBlock.OutputPinLabels;
            OutputPinCount = functionBlock.OutputCount;
            ParamsConfigUIDesc = functionBlock.ParamsEditorDesc;
            ViewModelDesc = functionBlock.ViewModelDesc;
            ViewModelArguments = functionBlock.ViewModelArguments;
            ThumbnailsIcon = functionBlock.ThumbnailsIcon;
            FunctionIcon = functionBlock.FunctionIcon;
            Category = functionBlock.CategoryName;
            ShortName = functionBlock.ShortName;
            // The binding list is stored as serialized text, not as IFunctionBlock objects. A
            // consumer must deserialize it before using it.
            BindingFunctionBlocks = SerializeUtils.Serialize<List<IFunctionBlock>>(functionBlock.BindingFunctionBlocks);
            MutingType = functionBlock.MutingType;
            OverrideStatus = functionBlock.OverrideStatus;
            F1String = functionBlock.F1String;
        }
        #region Properties

        /// <summary>
        /// Catalog ID
        /// </summary>
        public string CatalogID { get; set; }

        /// <summary>
        /// Firmware Revision
        /// </summary>
        public string FWRevision { get; set; }

        /// <summary>
        /// Process ID
        /// </summary>
        public int ProcessID { get; set; }

        /// <summary>
        /// Function Group
        /// </summary>
        public SafetyFunctionLane FunctionGroup { get; set; }

        /// <summary>
        /// Safety Function Block Type
        /// </summary>
        public byte FunctionType { get; set; }

        /// <summary>
        /// Unique id
        /// </summary>
        public byte UniqueId { get; set; }

        /// <summary>
        /// Show in toolbox
        /// </summary>
        public bool ShowInToolbox { get; set; }

        /// <summary>
        /// Default instance alias prefix
        /// </summary>
        public string DefaultAliasPrefix { get; set; }

        /// <summary>
        /// Allow Manual connect
        /// </summary>
        public bool AllowManualConnect { get; set; }

        /// <summary>
        /// Function Block Category
        /// </summary>
        public FunctionBlockCategory FBCategory { get; set; }

        /// <summary>
        /// Function Target count
        /// </summary>
        public byte FunctionTargetCount { get; set; }

        /// <summary>
        /// Function Block input parameters
        /// </summary>
        public InputsType InputsType { get; set; }

        /// <summary>
        /// Function block Muting type applicable for Muting function blocks
        /// </summary>
        public MuteType? MutingType { get; set; }

        /// <summary>
        /// Function block Override options
        /// </summary>
        public OverrideOptions? OverrideStatus { get; set; }

        /// <summary>
        /// Controls serialization. When false, only FunctionGroup and IsDragable survive a round
        /// trip, and every other property comes back at its default (null, 0 or false).
        /// </summary>
        public bool IsDragable { get; set; }

        public Bitmap ThumbnailsIcon { get; set; }

        public Bitmap FunctionIcon { get; set; }

        public int InputPinCount { get; set; }

        public string InputTerminalTypes { get; set; }

        public PulseTestingType PulseTestingTypes { get; set; }

        public PulseTestingType DefaultPulseTestingType { get; set; }

        public string InputPinLabels { get; set; }

        public string OutputPinLabels { get; set; }

        public int OutputPinCount { get; set; }

        public string ParamsConfigUIDesc { get; set; }

        public string ViewModelDesc { get; set; }

        public string ViewModelArguments { get; set; }

        public string Category { get; set; }

        public string ShortName { get; set; }

        /// <summary>
        /// Text form of the definition's binding function blocks, produced by SerializeUtils in the
        /// constructor.
        /// </summary>
        public string BindingFunctionBlocks { get; set; }

        public string F1String { get; set; }

        /// <summary>
        /// Judge whether this toolbox item could be dropped on specified lane
        /// </summary>
        /// <param name="lane"></param>
        /// <returns></returns>
        public bool CanDroppedOn(SafetyFunctionLane lane)
        {
            // The process check runs before any lane check. A foreign item is therefore refused
            // even on its own lane.
            if (ProcessID != processID_)
            {
                return false;
            }
            // An exact lane match is accepted. For example, FunctionGroup SOF with lane SOF
            // returns true, and with lane LLA it falls through to false.
            if (FunctionGroup == lane)
            {
                return true;
            }
            // LLA and LLB items may be dropped on each other's lane. With FunctionGroup LLA, lane
            // LLA or LLB returns true, while lane SOF returns false.
            if ((FunctionGroup == SafetyFunctionLane.LLA) && (lane == SafetyFunctionLane.LLB))
            {
                return true;
            }
            if ((FunctionGroup == SafetyFunctionLane.LLB) && (lane == SafetyFunctionLane.LLA))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Creates the toolbox item.
        /// </summary>
        /// <param name="lane">The lane.</param>
        /// <param name="data">The data.</param>
        /// <returns>Tool box item Data</returns>
        public static ToolboxItemData CreateToolboxItem(SafetyFunctionLane lane, ToolboxItemData data)
        {
            // The definition key is normally UniqueId. On the SOF lane it is FunctionType instead.
            // For example, data with UniqueId 5 and FunctionType 2 is looked up with key 2 on SOF
            // and with key 5 on any other lane.
            byte uniqueId = data.UniqueId;
            if (lane == SafetyFunctionLane.SOF)
            {
                uniqueId = data.FunctionType;
            }

            // The definitions come from the revision recorded in data, not from the active device.
            // The lookup therefore matches the revision the item was built from.
            MajorMinorRevision metaDataFMRev = new MajorMinorRevision(data.FWRevision);
            ISafetyFunctionDefinition fbDefs = SLEDataMgr.GetSafetyFunctionDefs(metaDataFMRev);
            IFunctionBlock fb = fbDefs.GetFunctionBlockDefinition(lane, uniqueId);
            // If no definition exists for this lane and key, the method returns null, and callers
            // must handle that. A new item is stamped with the current process ID and IsDragable
            // true, whatever data held.
            if (fb != null)
            {
                return new ToolboxItemData(data.CatalogID, metaDataFMRev, fb);
            }
            return null;
        }

        /// <summary>
        /// The service is resolved on every access. The as-cast yields null if the registered
        /// provider is not an ISLEDataManager, and CreateToolboxItem would then fail on the
        /// GetSafetyFunctionDefs call.
        /// </summary>
        private static ISLEDataManager SLEDataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
            }
        }
        #endregion Properties

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        internal ToolboxItemData(SerializationInfo info, StreamingContext context)
        {
            // FunctionGroup and IsDragable are always read first, matching what GetObjectData
            // always writes. Every key string here must equal the one used in GetObjectData, or
            // GetValue throws for the missing entry.
            FunctionGroup = (SafetyFunctionLane)info.GetValue("FunctionGroup", typeof(SafetyFunctionLane));
            IsDragable = (bool)info.GetValue("IsDragable", typeof(bool));
            // A non-dragable item stops here. Its other properties keep their defaults.
            if (IsDragable)
            {
                CatalogID = (string)info.GetValue("CatalogID", typeof(string));
                FWRevision = (string)info.GetValue("FWRevision", typeof(string));
                ProcessID = (int)info.GetValue("ProcessID", typeof(int));

                InputPinCount = (int)info.GetValue("InputPinCount", typeof(int));
                InputTerminalTypes = (string)info.GetValue("InputTerminalTypes", typeof(string));
                PulseTestingTypes = (PulseTestingType)info.GetValue("PulseTestingTypes", typeof(PulseTestingType));
                DefaultPulseTestingType = (PulseTestingType)info.GetValue("DefaultPulseTestingType", typeof(PulseTestingType));
                InputPinLabels = (string)info.GetValue("InputPinLabels", typeof(string));
                OutputPinLabels = (string)info.GetValue("OutputPinLabels", typeof(string));
                OutputPinCount = (int)info.GetValue("OutputPinCount", typeof(int));
                ParamsConfigUIDesc = (string)info.GetValue("ParamsConfigUIDesc", typeof(string));
                ViewModelDesc = (string)info.GetValue("ViewModelDesc", typeof(string));
                ViewModelArguments = (string)info.GetValue("ViewModelArguments", typeof(string));
                ThumbnailsIcon = (Bitmap)info.GetValue("ThumbnailsIcon", typeof(Bitmap));
                FunctionIcon = (Bitmap)info.GetValue("FunctionIcon", typeof(Bitmap));
                // The key is "FunctionBlockType", not the property name FunctionType.
                // GetObjectData writes the same key, and both must change together.
                FunctionType = (byte)info.GetValue("FunctionBlockType", typeof(byte));
                Category = (string)info.GetValue("Category", typeof(string));
                ShortName = (string)info.GetValue("ShortName", typeof(string));
                UniqueId = (byte)info.GetValue("UniqueId", typeof(byte));
                FBCategory = (FunctionBlockCategory)info.GetValue("FBCategory", typeof(FunctionBlockCategory));
                FunctionTargetCount = (byte)info.GetValue("FunctionTargetCount", typeof(byte));
                InputsType = (InputsType)info.GetValue("InputsType", typeof(InputsType));
                ShowInToolbox = (bool)info.GetValue("ShowInToolbox", typeof(bool));
                DefaultAliasPrefix = (string)info.GetValue("DefaultAliasPrefix", typeof(string));
                AllowManualConnect = (bool)info.GetValue("AllowManualConnect", typeof(bool));
                BindingFunctionBlocks = (string)info.GetValue("BindingFunctionBlocks", typeof(string));
                // The nullable enums are read as nullable types, so a null stored by GetObjectData
                // comes back as null rather than failing the cast.
                MutingType = (MuteType?)info.GetValue("MutingType", typeof(MuteType?));
                OverrideStatus = (OverrideOptions?)info.GetValue("OverrideStatus", typeof(OverrideOptions?));
                F1String = (string)info.GetValue("F1String", typeof(string));
            }
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through
        /// ISerializable, which the formatter uses. With a null info it writes nothing.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info != null)
            {
                info.AddValue("FunctionGroup", FunctionGroup);
                info.AddValue("IsDragable", IsDragable);
                // Only dragable items write their full state. The key set written here must stay
                // in step with what the serialization constructor reads.
                if (IsDragable)
                {
                    info.AddValue("CatalogID", CatalogID);
                    info.AddValue("FWRevision", FWRevision);
                    info.AddValue("ProcessID", ProcessID);
                    info.AddValue("InputPinCount", InputPinCount);
                    info.AddValue("InputTerminalTypes", InputTerminalTypes);
                    info.AddValue("PulseTestingTypes", PulseTestingTypes);
                    info.AddValue("DefaultPulseTestingType", DefaultPulseTestingType);
                    info.AddValue("InputPinLabels", InputPinLabels);
                    info.AddValue("OutputPinLabels", OutputPinLabels);
                    info.AddValue("OutputPinCount", OutputPinCount);
                    info.AddValue("ParamsConfigUIDesc", ParamsConfigUIDesc);
                    info.AddValue("ViewModelDesc", ViewModelDesc);
                    info.AddValue("ViewModelArguments", ViewModelArguments);
                    info.AddValue("ThumbnailsIcon", ThumbnailsIcon);
                    info.AddValue("FunctionIcon", FunctionIcon);
                    info.AddValue("FunctionBlockType", FunctionType);
                    info.AddValue("Category", Category);
                    info.AddValue("ShortName", ShortName);
                    info.AddValue("UniqueId", UniqueId);
                    info.AddValue("FBCategory", FBCategory);
                    info.AddValue("FunctionTargetCount", FunctionTargetCount);
                    info.AddValue("InputsType", InputsType);
                    info.AddValue("ShowInToolbox", ShowInToolbox);
                    info.AddValue("DefaultAliasPrefix", DefaultAliasPrefix);
                    info.AddValue("AllowManualConnect", AllowManualConnect);
                    info.AddValue("BindingFunctionBlocks", BindingFunctionBlocks);
                    info.AddValue("MutingType", MutingType);
                    info.AddValue("OverrideStatus", OverrideStatus);
                    info.AddValue("F1String", F1String);
                }
            }
        }
    }
}

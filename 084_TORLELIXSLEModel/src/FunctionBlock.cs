namespace TORLELIX.SLE.Model
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using TORLELIX.SLE.Interfaces;
    using TORLELIX.ModelInterface;

    using TORLELIX.Utility;
    using TORLELIX.ServicesProvider;

    /// <summary>
    /// Provide the info of FunctionBlock.
    /// </summary>
    [Serializable]
    internal class FunctionBlock : IFunctionBlock
    {
        #region data fields
        /// <summary>
        /// The setters for these resource ids and icon names also resolve the matching display text
        /// or image.
        /// </summary>
        private string resourceId_;

        private string shortResourceId_;

        private string categoryResourceId_;

        private string thumbnailsIconFile_;

        private string functionIconFileName_;

        private List<IFunctionBlock> bindingFunctionBlocks_;
        #endregion

        #region properties

        /// <summary>
        /// Gets Name
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets or sets FirmwareType
        /// </summary>
        public byte FirmwareType { get; set; }
        /// <summary>
        /// The FunctionBlock firmware type which can be a alternative with the main one .
        /// for example: the alternative firmware type for MinimumMaximum FunctionBlock is MinimumMaximumV2
        /// </summary>
        public byte[] AlternativeFirmwareTypes { get; set; }
        /// <summary>
        /// Gets or sets UniqueId
        /// </summary>
        public byte UniqueId { get; set; }
        /// <summary>
        /// Gets or sets ShowInToolbox
        /// </summary>
        public bool ShowInToolbox { get; set; }
        /// <summary>
        /// Gets or sets DefaultAliasPrefix
        /// </summary>
        public string DefaultAliasPrefix { get; set; }
        /// <summary>
        /// Gets or sets AllowManualConnect
        /// </summary>
        public bool AllowManualConnect { get; set; }
        /// <summary>
        /// Gets or sets Category
        /// </summary>
        public FunctionBlockCategory Category { get; set; }
        /// <summary>
        /// Gets or sets FunctionTargetCount
        /// </summary>
        public byte FunctionTargetCount { get; set; }
        /// <summary>
        /// Gets or sets InputsType
        /// </summary>
        public InputsType InputsType { get; set; }
        /// <summary>
        /// Gets or sets ResourceId
        /// </summary>
        public string ResourceId
        {
            get
            {
                return this.resourceId_;
            }

            set
            {
                this.resourceId_ = value;
                // Setting the id also refreshes DisplayedName, so the display name always follows
                // the latest id.
                this.DisplayedName = SLEResourceHelper.GetString(this.resourceId_);
            }
        }
        /// <summary>
        /// Gets or sets ShortNameResourceId
        /// </summary>
        public string ShortNameResourceId
        {
            get
            {
                return this.shortResourceId_;
            }

            set
            {
                this.shortResourceId_ = value;
                this.ShortName = SLEResourceHelper.GetString(this.shortResourceId_);
            }
        }
        /// <summary>
        /// Gets ShortName
        /// </summary>
        public string ShortName { get; private set; }
        /// <summary>
        /// Gets or sets CategoryResourceId
        /// </summary>
        public string CategoryResourceId
        {
            get
            {
                return this.categoryResourceId_;
            }

            set
            {
                this.categoryResourceId_ = value;
                this.CategoryName = SLEResourceHelper.GetString(this.categoryResourceId_);
            }
        }
        /// <summary>
        /// Gets CategoryName
        /// </summary>
        public string CategoryName { get; private set; }
        /// <summary>
        /// Gets or sets ThumbnailsIconFileName
        /// </summary>
        public string ThumbnailsIconFileName
        {
            get
            {
                return this.thumbnailsIconFile_;
            }

            set
            {
                // The setter skips the image reload only when the name is unchanged and not null.
                // Assigning null again still reloads, and each change loads the image again.
                if (thumbnailsIconFile_.EqualsOrdinal(value) && thumbnailsIconFile_ != null)
                {
                    return;
                }

                this.thumbnailsIconFile_ = value;
                this.ThumbnailsIcon = SLEResourceHelper.GetImage(this.thumbnailsIconFile_);
            }
        }
        /// <summary>
        /// Gets or sets FunctionIconFileName
        /// </summary>
        public string FunctionIconFileName
        {
            get
            {
                return this.functionIconFileName_;
            }

            set
            {
                if (this.functionIconFileName_.EqualsOrdinal(value) && this.functionIconFileName_ != null)
                {
                    return;
                }

                this.functionIconFileName_ = value;
                this.FunctionIcon = SLEResourceHelper.GetImage(this.functionIconFileName_);
            }
        }
        /// <summary>
        /// Gets or sets FunctionIcon
        /// </summary>
        public Bitmap FunctionIcon { get; private set; }
        /// <summary>
        /// Gets or sets DisplayedName
        /// </summary>
        public string DisplayedName { get; private set; }
        /// <summary>
        /// Gets or sets ThumbnailsIcon
        /// </summary>
        public Bitmap ThumbnailsIcon { get; private set; }
        /// <summary>
        /// Gets or sets SafetyFunctionGroup
        /// </summary>
        public SafetyFunctionLane GroupTag { get; set; }
        /// <summary>
        /// Gets or sets CategoryId
        /// </summary>
        public Guid CategoryId { get; private set; }
        /// <summary>
        /// Gets or sets InputCount
        /// </summary>
        public int InputCount { get; set; }
        /// <summary>
        /// Gets or sets InputTerminalTypes
        /// </summary>
        public string InputTerminalTypes { get; set; }
        /// <summary>
        /// Gets or sets InputPinLabels
        /// </summary>
        public string InputPinLabels { get; set; }
        /// <summary>
        /// Gets or sets OutputPinLabels
        /// </summary>
        public string OutputPinLabels { get; set; }
        /// <summary>
        /// Gets or sets PulseTestingType
        /// </summary>
        public PulseTestingType PulseTestingTypes { get; set; }
        /// <summary>
        /// Gets or sets the default pulse testing type.
        /// </summary>
        public PulseTestingType DefaultPulseTestingType { get; set; }
        /// <summary>
        /// Gets or sets OutputCount
        /// </summary>
        public int OutputCount { get; set; }
        /// <summary>
        /// Gets ParamsEditorDesc
        /// </summary>
        public string ParamsEditorDesc { get; private set; }
        /// <summary>
        /// Gets or sets ViewModelDesc
        /// </summary>
        public string ViewModelDesc { get; set; }
        /// <summary>
        /// Gets or sets F1String
        /// </summary>
        public string F1String { get; set; }
        /// <summary>
        /// Gets or sets Functionality
        /// </summary>
        public FBFunctionality Functionality { get; set; }

        /// <summary>
        /// Gets the binding function blocks.
        /// </summary>
        /// <value>
        /// The binding function blocks.
        /// </value>
        public List<IFunctionBlock> BindingFunctionBlocks
        {
            // Built lazily on first read and then cached. Items added to BindingFunctionBlockItems
            // after that are not reflected.
            get
            {
                if (this.bindingFunctionBlocks_ == null)
                {
                    this.bindingFunctionBlocks_ = new List<IFunctionBlock>();

                    foreach (var binding in this.BindingFunctionBlockItems)
                    {
                        // Definitions are resolved against the firmware revision active at first
                        // access. A device with no metadata fails here.
                        var sfDef = SLEDataMgr.GetSafetyFunctionDefs(GSRDataMgr.ActiveDeviceMetaData.GsrFWRevision);
                        var bfb = sfDef.GetFunctionBlockDefinition(binding.GroupTag, binding.Id);

                        // Whatever the lookup returns is added as is, including null.
                        this.bindingFunctionBlocks_.Add(bfb);
                    }
                }

                return this.bindingFunctionBlocks_;
            }
        }

        /// <summary>
        /// Gets or sets the arguments of the ViewMode.
        /// </summary>
        /// <value>
        /// The view model arguments.
        /// </value>
        public string ViewModelArguments { get; set; }

        /// <summary>
        /// Gets or sets the type of the muting. If this FunctionBlock have no the muting,
        /// the MutingType status of FunctionBlock will be set to null.
        /// </summary>
        /// <value>
        /// The type of the muting.
        /// </value>
        public MuteType? MutingType { get; set; }

        /// <summary>
        /// Gets or sets the override.
        /// </summary>
        /// <value>
        /// The override.
        /// </value>
        public OverrideOptions? OverrideStatus { get; set; }

        /// <summary>
        /// Gets BindingFunctionBlockItems
        /// </summary>
        public List<BindingFunctionBlockItem> BindingFunctionBlockItems { get; private set; }

        /// <summary>
        /// Gets the SLE data manager.
        /// </summary>
        /// <value>
        /// The SLE data MGR.
        /// </value>
        private static ISLEDataManager SLEDataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
            }
        }

        /// <summary>
        /// Gets the GSR data manager.
        /// </summary>
        /// <value>
        /// The GSR data MGR.
        /// </value>
        private static IDeviceDataManager GSRDataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionBlock" /> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="inputCount">The input count.</param>
        /// <param name="outputCount">The output count.</param>
        /// <param name="propertiesUI">The properties UI.</param>
        public FunctionBlock(Guid id, string name, int inputCount, int outputCount, string propertiesUI)
            : this(id, name, inputCount, null, null, outputCount, null, propertiesUI, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionBlock" /> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="inputCount">The input count.</param>
        /// <param name="inputTypes">The input types.</param>
        /// <param name="inputLables">The input lables.</param>
        /// <param name="outputCount">The output count.</param>
        /// <param name="outputPinLabels">The output pin labels.</param>
        /// <param name="propertiesUI">The properties UI.</param>
        /// <param name="vmDesc">desc of view model.</param>
        public FunctionBlock(
            Guid id,
            string name,
            int inputCount,
            string inputTypes,
            string inputLables,
            int outputCount,
            string outputPinLabels,
            string propertiesUI,
            string vmDesc)
            : this(id, name, inputCount, inputTypes, inputLables, outputCount, outputPinLabels, propertiesUI, vmDesc, null)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionBlock" /> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="inputCount">The input count.</param>
        /// <param name="inputTypes">The input types.</param>
        /// <param name="inputLables">The input lables.</param>
        /// <param name="outputCount">The output count.</param>
        /// <param name="outputPinLabels">The output pin labels.</param>
        /// <param name="propertiesUI">The properties UI.</param>
        /// <param name="vmDesc">desc of view model.</param>
        /// <param name="vmArgs">Args of view model.</param>
        public FunctionBlock(
            Guid id,
            string name,
            int inputCount,
            string inputTypes,
            string inputLables,
            int outputCount,
            string outputPinLabels,
            string propertiesUI,
            string vmDesc,
            string vmArgs)
        {
            this.InputCount = inputCount;
            this.InputTerminalTypes = inputTypes;
            this.InputPinLabels = inputLables;
            this.OutputPinLabels = outputPinLabels;
            this.OutputCount = outputCount;
            // ParamsEditorDesc and CategoryId have private setters, so they can only be set here
            // or by the copy constructor.
            this.ParamsEditorDesc = propertiesUI;
            this.ViewModelDesc = vmDesc;
            this.ViewModelArguments = vmArgs;

            this.CategoryId = id;
            this.Name = name;
            this.BindingFunctionBlockItems = new List<BindingFunctionBlockItem>();
            // Null means the block has no muting and no override.
            this.MutingType = default(MuteType?);
            this.OverrideStatus = default(OverrideOptions?);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionBlock" /> class.
        /// </summary>
        /// <param name="right">The right.</param>
        private FunctionBlock(FunctionBlock right)
        {
            // These use the property setters, so resource ids are resolved again and icons are
            // reloaded for the copy.
            this.GroupTag = right.GroupTag;

            this.ThumbnailsIconFileName = right.ThumbnailsIconFileName;
            this.FunctionIconFileName = right.FunctionIconFileName;
            this.CategoryId = right.CategoryId;
            this.Name = right.Name;
            this.ResourceId = right.ResourceId;
            this.FirmwareType = right.FirmwareType;
            this.UniqueId = right.UniqueId;
            this.Category = right.Category;
            this.InputsType = right.InputsType;
            this.ShowInToolbox = right.ShowInToolbox;
            this.DefaultAliasPrefix = right.DefaultAliasPrefix;
            this.F1String = right.F1String;
            this.AllowManualConnect = right.AllowManualConnect;
            this.FunctionTargetCount = right.FunctionTargetCount;

            // The array is copied, so changing the clone's alternative types does not affect the
            // source.
            if (right.AlternativeFirmwareTypes != null)
            {
                var count = right.AlternativeFirmwareTypes.Count();
                this.AlternativeFirmwareTypes = new byte[count];
                Buffer.BlockCopy(right.AlternativeFirmwareTypes, 0, this.AlternativeFirmwareTypes, 0, count);
            }
            else
            {
                this.AlternativeFirmwareTypes = null;
            }

            this.ShortNameResourceId = right.ShortNameResourceId;
            this.CategoryResourceId = right.CategoryResourceId;
            this.InputCount = right.InputCount;
            this.InputTerminalTypes = right.InputTerminalTypes;
            this.PulseTestingTypes = right.PulseTestingTypes;
            this.DefaultPulseTestingType = right.DefaultPulseTestingType;
            this.InputPinLabels = right.InputPinLabels;
            this.OutputPinLabels = right.OutputPinLabels;
            this.Functionality = right.Functionality;
            this.OutputCount = right.OutputCount;
            this.ParamsEditorDesc = right.ParamsEditorDesc;
            this.ViewModelDesc = right.ViewModelDesc;
            this.ViewModelArguments = right.ViewModelArguments;

            this.BindingFunctionBlockItems = new List<BindingFunctionBlockItem>();
            // The list is new, but its items are structs, so the copy shares no state with the
            // source.
            this.BindingFunctionBlockItems.AddRange(right.BindingFunctionBlockItems);
            this.MutingType = right.MutingType;
            this.OverrideStatus = right.OverrideStatus;
        }
        #endregion

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public IFunctionBlock Clone()
        {
            // The clone does not copy the cached binding blocks; it rebuilds them on first access.
            return new FunctionBlock(this);
        }
    }

    /// <summary>
    /// The BindingFunctionBlockItem
    /// </summary>
    [Serializable]
    struct BindingFunctionBlockItem
    {
        /// <summary>
        /// Gets or sets GroupTag
        /// </summary>
        public SafetyFunctionLane GroupTag { get; set; }

        /// <summary>
        /// Gets or sets Id
        /// </summary>
        public byte Id { get; set; }
    }
}

namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    using System;
    using System.Collections.Generic;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DSI.CommIo;
    using LORLEVEX.Model.DSI.DeviceInfo;
    using LORLEVEX.Model.DSI.Parameters;
    using LORLEVEX.Model.DSI.Properties;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Utilities;

    /// <summary>
    ///     <para>
    ///         Catalog parameters for device supplied digital port control And the "write overrides" are needed to control
    ///         commands.
    ///     </para>
    /// </summary>
    internal class DsiDeviceOtherInfoClass : DsiModuleData, IDsiDeviceOtherInfoClass
    {
        /// <summary>
        /// The identifier device other information GUID.
        /// </summary>
        internal const string IDsiDeviceOtherInfoGuid = "AC28195F-5D37-47F9-AD73-1AE48ECBF382";

        /// <summary>
        /// The path identifier for drive speed reference
        /// </summary>
        private const string s_DriveSpeedReferencePath = "DriveSpeedReference";

        /// <summary>
        /// The path identifier for drive start source
        /// </summary>
        private const string s_DriveStartSourcePath = "DriveStartSource";

        /// <summary>
        /// The m catalog data
        /// </summary>
        private DeviceOtherInfoCatalogData m_catalogData = new DeviceOtherInfoCatalogData();

        /// <summary>
        /// Initializes static members of the <see cref="DsiDeviceOtherInfoClass"/> class.
        /// </summary>
        static DsiDeviceOtherInfoClass()
        {
            // Registers the catalog adapter once per type, before any instance exists, so catalog
            // data can be loaded into new instances.
            Adapters.CatalogAdapters[typeof(DsiDeviceOtherInfoClass)] = new DeviceOtherInfoCatalogAdapter();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DsiDeviceOtherInfoClass"/> class.
        /// </summary>
        public DsiDeviceOtherInfoClass()
            : base(typeof(IDsiDeviceOtherInfoClass).GUID)
        {
        }

        /// <summary>
        /// Gets the catalog data.
        /// </summary>
        public DeviceOtherInfoCatalogData CatalogData
        {
            [System.Diagnostics.DebuggerStepThrough] 
            get { return this.m_catalogData; }
            
            /// <exception cref="ArgumentNullException">
            ///     this cannot be null
            /// </exception>
            set
            {
                // Catalog data is always read during Initialize, so null is refused here instead
                // of failing there.
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }

                this.m_catalogData = value;
            }
        }

        /// <summary>
        /// Gets the comm drive control parameters.
        /// </summary>
        public IReadOnlyList<PortControlParameters> CommDriveControlParameters { get; private set; }

        /// <summary>
        /// Gets the drive speed reference.
        /// </summary>
        public IDsiPortSelect DriveSpeedReference { get; private set; }

        /// <summary>
        /// Gets the drive start source.
        /// </summary>
        public IDsiPortSelect DriveStartSource { get; private set; }

        /// <summary>
        /// Initialize common module data.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>
        /// the final object version
        /// </returns>
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            // In boot mode nothing is built; the port selects and control parameters stay null and
            // version 0 is reported.
            if (!this.IsSupported)
            {
                return Math2.Version0;
            }

            // Each catalog entry is optional: a drive without it leaves the matching property
            // null, and TryGetChangingData then reports it as missing.
            if (this.CatalogData.DriveSpeedReference.IsNotNull())
            {
                this.DriveSpeedReference = this.ParsePortSelect(
                    this.CatalogData.DriveSpeedReference, 
                    s_DriveSpeedReferencePath, 
                    Resources.SpeedReference_Desc);
            }

            if (this.CatalogData.DriveStartSource.IsNotNull())
            {
                this.DriveStartSource = this.ParsePortSelect(
                    this.CatalogData.DriveStartSource, 
                    s_DriveStartSourcePath, 
                    Resources.StartSource_Desc);
            }

            // With no control entries CommDriveControlParameters stays null and not empty, so
            // callers have to check for null.
            if (this.CatalogData.ControlParameters.Count > 0)
            {
                this.CommDriveControlParameters = this.ParseControlParameters(this.CatalogData);
            }

            return this.ObjectVersion;
        }

        /// <summary>
        ///     <para>Gets a value indicating whether the data is supported in this configuration. </para>
        ///     <para>True when the data is used in the configuration</para>
        ///     <para>False when Data has', no use in application-given configuration.</para>
        /// </summary>
        public override bool IsSupported
        {
            get 
            {
                if (this.DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Tries to get a changing data item.
        /// </summary>
        /// <param name="pathId">The path identifier.</param>
        /// <param name="changingData">The changing data.</param>
        /// <returns>
        /// True when the data exists.
        /// </returns>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            switch (pathId)
            {
                case s_DriveSpeedReferencePath:
                    changingData = this.DriveSpeedReference;
                    break;
                case s_DriveStartSourcePath:
                    changingData = this.DriveStartSource;
                    break;
            }

            // Also false for a known path whose select was never built, such as in boot mode or
            // when the catalog left it out.
            return changingData.IsNotNull();
        }

        /// <summary>
        /// Gets a textual description of this data.
        /// </summary>
        public override string Description
        {
            get { return Resources.DeviceOtherInfo_Description; }
        }

        /// <summary>
        /// Clones the object without data.
        /// </summary>
        /// <returns>
        /// a clone of this object
        /// </returns>
        protected override CacheableObject CloneWithoutData()
        {
            return new DsiDeviceOtherInfoClass();
        }

        /// <summary>
        /// Parses the port select.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="pathID">The path identifier.</param>
        /// <param name="description">The description.</param>
        /// <returns>
        /// The port select implementation
        /// </returns>
        /// <exception cref="Exception">
        /// Source Rule set not found for drive
        /// </exception>
        private IDsiPortSelect ParsePortSelect(SelectionInfo info, string pathID, string description)
        {
            // The catalog's source rule set decides how parameter values map to ports. An unknown
            // set throws, which makes Initialize fail.
            if (info.SourceRules == SourceRuleSet._4Class)
            {
                var ps4 = new DsiPortSelect(this, info, pathID, description);
                return ps4;
            }

            if (info.SourceRules == SourceRuleSet._520Series)
            {
                var psHs = new HsDsiPortSelect(this, info, pathID, description);
                return psHs;
            }

            throw new Exception("Source Rule set not found for drive");
        }

        /// <summary>
        /// Parses the control parameters.
        /// </summary>
        /// <param name="catalogData">The catalog data.</param>
        /// <returns>
        /// The comm channels control parameters
        /// </returns>
        private IReadOnlyList<PortControlParameters> ParseControlParameters(DeviceOtherInfoCatalogData catalogData)
        {
            var pcpl = new List<PortControlParameters>();

            var parameters = this.Parameters;
            // Some drives show the control words as diagnostics rather than parameters; the
            // catalog flag chooses which collection the indexes point into.
            if (!catalogData.ControlIsParameters)
            {
                parameters = this.Owner.Diagnostics;
            }

            foreach (var info in catalogData.ControlParameters)
            {
                // Indexes come straight from the catalog, so each one has to exist in the chosen
                // collection or the indexer fails.
                var pcp = new PortControlParameters(
                    parameters.Items[info.Command], 
                    parameters.Items[info.Reference], 
                    parameters.Items[info.Status], 
                    parameters.Items[info.Feedback]);
                pcpl.Add(pcp);
            }

            return pcpl.AsReadOnly();
        }
    }
}

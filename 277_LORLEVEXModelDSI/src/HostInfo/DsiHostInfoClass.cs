using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

using System.Collections.Generic;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.HostInfo;
using LORLEVEX.Model.StdDrive;

/// <summary>
/// Contains all classes for the LORLEVEX.Model.DSI.HostInfo namespace.
/// </summary>
namespace LORLEVEX.Model.DSI.HostInfo
{
    /// <summary>
    /// This data module provides the complete catalog information for a device.
    /// </summary>
    internal class DsiHostInfoClass : DsiModuleData, IDsiHostInfoClass
    {
        #region Module Guid
        /// <summary>
        /// A well-known Guid used for DsiHostInfoClass based data modules.
        /// </summary>
        internal const string IDsiHostInfoGuid = "EBB762EF-35D4-41B2-B11F-92401AF34D83";
        #endregion

        #region Constructors & Initializing Code
        /// <summary>
        /// Registers the catalog adapter once per AppDomain, before any instance is used, so
        /// catalog loading can find the adapter by this type.
        /// </summary>
        static DsiHostInfoClass()
        {
            Adapters.CatalogAdapters[typeof(DsiHostInfoClass)] = new HostInfoCatalogAdapter();
        }

        /// <summary>
        /// Constructs a new module that uses a well-known Guid and provides a HostInfo information.
        /// </summary>
        public DsiHostInfoClass() : base(new Guid(IDsiHostInfoGuid))
        {
        }

        /// <summary>
        /// Called to initialize the module.
        /// </summary>
        /// <returns>The passed in (base class) object version.</returns>
        /// <param name="token">Used to check for cancellation and to report progress while initializing.</param>
        protected override Version Initialize(TaskToken token)
        {
            // There is nothing to load from the device; all data comes from the catalog.
            return ObjectVersion;
        }

        /// <summary>
        /// Creates a new instance of DsiHostInfoClass without copying any data.
        /// </summary>
        protected override LORLEVEX.Model.Core.CacheableObject CloneWithoutData()
        {
            // CatalogData is not copied; the new instance starts with an empty, unfrozen
            // HostInfoCatalogData.
            return new DsiHostInfoClass();
        }
        #endregion


        #region IDsiHostInfoClass Implementation
        /// <summary>
        /// See IDsiHostInfoClass.IsPf520_Single.
        /// </summary>
        public bool IsPf520_Single
        {
            get { return CatalogData.IsPf520_Single; }
        }

        /// <summary>
        /// See IDsiHostInfoClass.PrimaryPort.
        /// </summary>
        public byte PrimaryPort
        {
            get { return CatalogData.PrimaryPort; }
        }

        /// <summary>
        /// See IDsiHostInfoClass.IsOrderedPorts.
        /// </summary>
        public bool IsOrderedPorts
        {
            get { return CatalogData.IsOrderedPorts; }
        }

        /// <summary>
        /// See IDsiHostInfoClass.PeripheralInfo.
        /// </summary>
        public IDictionary<byte, PeripheralCatalogItemData> PeripheralInfo
        {
            // This is the live catalog dictionary, not a copy, so it is read-only only after the
            // catalog data is frozen.
            get { return CatalogData.PeripheralInfo; }
        }

        /// <summary>
        /// See IDsiHostInfoClass.AppCatalogData
        /// </summary>
        public HostInfo.AppCatalogData AppCatalogData
        {
            get { return CatalogData.AppCatalogData; }
        }
        #endregion

        #region Specialized Data Fields
        /// <summary>
        /// Starts as an empty container so the forwarding properties never see null before catalog
        /// data is assigned.
        /// </summary>
        private HostInfoCatalogData m_catalogData = new HostInfoCatalogData();

        /// <summary>
        /// A DSI specific container for catalog data.
        /// Primarily accessed via the ICatalogAdapter that was passed to the constructor.
        /// </summary>
        public HostInfoCatalogData CatalogData
        {
            get 
            {
                return m_catalogData; 
            }
            set 
            {
                // Null is rejected so the forwarding properties can dereference CatalogData
                // without checks.
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }
                m_catalogData = value;
            }
        }
        #endregion


        #region IModuleData ReadOnly Implementation
        /// <summary>
        /// See IModuleData.IsSupported.
        /// </summary>
        public override bool IsSupported
        {
            get { return true; }
        }

        /// <summary>
        /// See IModuleData.TryGetChangingData.
        /// </summary>
        public override bool TryGetChangingData(String pathId, out IChangingData changingData)
        {
            // This module has no changing data for any path, so the method always returns false.
            changingData = null;
            return changingData.IsNotNull();
        }
        #endregion


        #region IModuleData Read-Write Implementation
        /// <summary>
        /// See IModuleData.Description.
        /// </summary>
        public override string Description
        {
            get { return LORLEVEX.Model.DSI.Properties.Resources.HostInfo_Description; }
        }
        #endregion
    }
}

/*
 * A parameters class specialised for diagnostics and bound to its own definition-file Guid. The
 * static constructor registers the diagnostics adapters. The live, definition and language
 * connection adapters are keyed by that Guid paired with the DpiMessage type GUID. The IUXML
 * adapters are keyed by the Guid alone, and the catalog adapter is keyed by this class type. The
 * runtime runs the static constructor once, before the first instance or static member is used.
 * Instances change the support check, limit live loading to volatile data, and provide diagnostics
 * wording for descriptions.
 */
namespace LORLEVEX.Model.DSI.Diagnostics
{
    using System;
    using System.Globalization;
    using Core;
    using Core.Iuxml;
    using DeviceInfo;
    using DPI.Diagnostics;
    using DSI.Parameters;
    using StdDrive;
    using Utilities;
    using Utilities.Message;

    /// <summary>
    /// Class to support the 6f5b71d4-2707-4bb0-b8f4-e34180d2217f definition file
    /// </summary>
    internal class DsiDiagnosticsClass : 
        DsiParametersClass, IDsiDiagnosticsClass
    {
        /// <summary>
        /// The string is parsed both in the static constructor and in the instance constructor. It
        /// must stay a valid Guid, or type initialization and construction throw.
        /// </summary>
        internal const string IDsiDiagnosticsGuid = "6f5b71d4-2707-4bb0-b8f4-e34180d2217f";

        static DsiDiagnosticsClass()
        {
            Guid guid = Guid.Parse(DsiDiagnosticsClass.IDsiDiagnosticsGuid);
            var dataToConnectionId = new DataToConnectionId(guid, typeof(DpiMessage).GUID);
            // Assigning through the indexer replaces any adapter already registered under the same
            // key.
            Adapters.ChangingDataToSourceAdapterFactories[dataToConnectionId] =
                new DiagnosticsDpiLiveAdapterFactory();

            Adapters.DefinitionConnectionAdapters[dataToConnectionId] =
                new DiagnosticsDefinitionDpiAdapter();
            StdDriveAdapters.ConnectionLangAdapters[dataToConnectionId] = 
                new DiagnosticsLanguageDpiAdapter();

            Adapters.CatalogAdapters[typeof(DsiDiagnosticsClass)] =
                new ParametersCatalogAdapter();

            // Xml module data is pretty universal for DSI
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid] = new ParametersDefinitionIuxmlAdapter();
            StdDriveAdapters.IudxLangAdapters[guid] = new ParametersLanguageIuxmlAdapter();
            // One live adapter instance is created and shared by every diagnostics object under
            // this Guid.
            var liveAdapter = new ParametersLiveIuxmlAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[guid] = liveAdapter;
        }

        /// <summary>
        /// Creates an instance of the class with a specified definition file Guid.
        /// </summary>
        public DsiDiagnosticsClass()
            : base(new Guid(IDsiDiagnosticsGuid))
        {
        }

        /// <inheritdoc/>
        protected override CacheableObject CloneWithoutData()
        {
            // Returns a fresh instance with the same definition Guid and none of the cached data.
            return new DsiDiagnosticsClass();
        }

        public override String Description
        {
            get { return Properties.Resources.Diagnostics_Description; }
        }

        /// <remarks>
        /// If the drive is offline, but there were items found during the create drive
        /// phase (with all protocols offline), return true if there's
        /// really loaded data.  That allows us to still browse the diagnostics screen,
        /// even though drive is offline.
        /// </remarks>
        public override bool IsSupported
        {
            get
            {
                // When the connection is offline and items are already loaded, the support-bit
                // check is skipped. This keeps data found earlier browsable.
                if (this.Connection.IsOffline() && Items.Count > 0)
                {
                    return base.IsSupported;
                }
                // Otherwise the device's support bits must include Diagnostics before the base
                // check is even consulted.
                if (!DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.Diagnostics))
                {
                    return false;
                }

                return base.IsSupported;
            }
        }

        public override bool IsDiagnostics
        {
            get { return true; }
        }

        public override ParametersLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // Only requests that include VolatileData load live values. Any other request returns
            // null without calling the base.
            if (!loadTypes.HasAnyFlag(RecordTypes.VolatileData))
            {
                return null;
            }

            return base.GetLiveData(loadTypes, options);
        }

        public override string GetDescription(ushort item, DescriptionType type)
        {
            string parameter;
            switch (type)
            {
                case DescriptionType.InternalDefault:
                    parameter = Properties.Resources.Desc_DiagInternalDflt;
                    break;
                case DescriptionType.InternalMaximum:
                    parameter = Properties.Resources.Desc_DiagInternalMax;
                    break;
                case DescriptionType.InternalMinimum:
                    parameter = Properties.Resources.Desc_DiagInternalMin;
                    break;
                case DescriptionType.InternalValue:
                    parameter = Properties.Resources.Desc_DiagInternalVal;
                    break;
                case DescriptionType.Descriptor:
                    parameter = Properties.Resources.Desc_DiagDescriptor;
                    break;
                case DescriptionType.Name:
                    parameter = Properties.Resources.Desc_DiagName;
                    break;
                case DescriptionType.Units:
                    parameter = Properties.Resources.Desc_DiagUnits;
                    break;
                case DescriptionType.ScaledDefault:
                    parameter = Properties.Resources.Desc_DiagScaledDflt;
                    break;
                case DescriptionType.ScaledMaximum:
                    parameter = Properties.Resources.Desc_DiagScaledMax;
                    break;
                case DescriptionType.ScaledMinimum:
                    parameter = Properties.Resources.Desc_DiagScaledMin;
                    break;
                case DescriptionType.ScaledValue:
                    parameter = Properties.Resources.Desc_DiagScaledVal;
                    break;
                case DescriptionType.FullData:
                    parameter = Properties.Resources.Desc_DiagFull;
                    break;
                case DescriptionType.AnyData:
                    parameter = Properties.Resources.Desc_DiagAnyData;
                    break;
                default:
                    // Any DescriptionType not listed above throws, so adding a new enum member
                    // requires a matching case here.
                    throw new ArgumentOutOfRangeException();
            }

            // The selected resource text is formatted with the current culture, and item is its
            // only argument.
            return string.Format(CultureInfo.CurrentCulture, parameter, item);
        }
    }
}

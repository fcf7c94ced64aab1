/*
 * Manages the File object of a DPI device. Its static constructor registers the XML and DPI
 * definition adapters under one GUID. Initialize creates one file item per supported manifest
 * entry and then asks each item to parse its stream. IsSupported gates this on boot mode and the
 * FileObj extended support flag. The definition data, assigned from outside through
 * DefinitionData, supplies the manifest and the version that Initialize reads, and
 * TryGetChangingData routes path lookups to the matching item.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using Iuxml = LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.DPI.File
{
    internal class DpiFileClass : DpiModuleData, IDpiFileClass
    {
        internal const string IDpiFileGuid = "30668737-D9D1-45B5-BF19-822A150ECCEC";

        private FileDefinitionData m_definitionData = new FileDefinitionData();

        /// <summary>
        /// Keyed by file type, so two manifest entries with the same FileType make Dictionary.Add
        /// throw during InitializeFile.
        /// </summary>
        private IDictionary<FileInstance, IDpiFileItem> m_items = new Dictionary<FileInstance, IDpiFileItem>();

        /// <summary>
        /// Runs once, before the type is first used. Each indexer assignment replaces any adapter
        /// already registered for the same key, and the connection adapter key pairs the File GUID
        /// with the DpiMessage type GUID.
        /// </summary>
        static DpiFileClass()
        {
            var iud = new Guid(IDpiFileGuid);

            Iuxml.IuxmlAdapters.IudxModuleDataDefinitionAdapters[iud] = new FileDefinitionIuxmlAdapter();

            var connectionDefinitionId = new DataToConnectionId(iud, typeof(DpiMessage).GUID);
            Adapters.DefinitionConnectionAdapters[connectionDefinitionId] = new FileDefinitionDpiAdapter();
        }

        public DpiFileClass()
            : base(new Guid(IDpiFileGuid))
        {
        }

        public IReadOnlyDictionary<FileInstance, IDpiFileItem> FileItems => m_items.AsReadOnly();

        public FileDefinitionData DefinitionData
        {
            get
            {
                return m_definitionData;
            }
            set
            {
                // Null is rejected, so the manifest and version that Initialize reads are always
                // present.
                value.ArgumentNotNull(nameof(value));

                m_definitionData = value;
            }
        }

        public override bool IsSupported
        {
            get
            {
                if (DpiInterpreter.IsInBootMode(this.DeviceInfo.SupportBits.Data.Value))
                {
                    // Device Product is in boot mode
                    return false;
                }

                if (!this.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.FileObj))
                {
                    return false;
                }

                return true;
            }
        }

        protected override CacheableObject CloneWithoutData()
        {
            return new DpiFileClass();
        }

        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            // An unsupported device gets no items and reports Version0.
            if (!this.IsSupported)
            {
                return Math2.Version0;
            }

            // Items must exist before ParseFileStreams iterates FileItems. m_items is never
            // cleared, so Initialize expects a fresh instance.
            this.InitializeFile(token);

            this.ParseFileStreams();
            return this.DefinitionData.Version;
        }

        private void ParseFileStreams()
        {
            foreach (var item in FileItems)
            {
                item.Value.FileParser.ParseFileStream();
            }
        }

        private Version InitializeFile(TaskToken token)
        {
            // If no factory is registered for the File GUID and the primary connection type, or
            // the registered one is not an IFileDpiLiveAdapterFactory, dpiFileFactory is null and
            // is passed to each item as null.
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(new DataToConnectionId(new Guid(IDpiFileGuid), this.Connection.PrimaryConnectionType), out var factory);
            var dpiFileFactory = factory as IFileDpiLiveAdapterFactory;

            foreach (var fm in new FileManifestParser(this.DefinitionData.FileManifest).SupportedFileInstances)
            {
                var item = new DpiFileItem(this, fm, dpiFileFactory);
                m_items.Add(item.FileType, item);
            }

            return this.DefinitionData.Version;
        }

        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            if (DpiFileItem.TryGetFileType(pathId, out FileInstance fileInstance, out string subPathId))
            {
                if (this.FileItems.TryGetValue(fileInstance, out var item))
                {
                    // The cast holds because InitializeFile adds only DpiFileItem instances. A
                    // path whose file type cannot be parsed, or that has no item, falls through to
                    // null and false.
                    return ((DpiFileItem)item).TryGetChangingData(subPathId, out changingData);
                }
            }

            changingData = null;
            return false;
        }

        public override string Description => Resources.File_Description;
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using Resources = LORLEVEX.Model.DSI.Properties.Resources;

namespace LORLEVEX.Model.DSI.FileGroups
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", Justification = "I give names")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Let's try this")]
    internal class DsiFileGroupsClass : DsiModuleData, IDsiFileGroupsClass
    {
        #region Nested Types

        #endregion

        #region Fields

        /// <summary>
        /// Identifies this module data everywhere it is registered. The static constructor keys
        /// every adapter by this value, and the instance constructor passes it to the base class,
        /// so both must stay in step.
        /// </summary>
        internal const string IDsiFileGroupsGuid = "46bcb807-5b00-4f0d-9a8c-aec8bebe0bc7";
        /// <summary>
        /// Path-id suffix that selects a group's name. Any other suffix after the group prefix
        /// selects the custom elements instead, as TryGetChangingData shows.
        /// </summary>
        public const string s_NamePathSuffix = "Name";

        public const string s_ElementsPathSuffix = "Elements";
        /// <summary>
        /// The prefix and group part below build path ids such as "File_2_Group_5_".
        /// GetPathIdToGroup writes them and TryGetGroup parses them, so all three must change
        /// together.
        /// </summary>
        private const string s_FilePathPrefix = "File_";
        private const string s_GroupPathPart = "_Group_";
        private FileGroupsDefinitionData m_definitionData = new FileGroupsDefinitionData();
        /// <summary>
        /// Keyed by 1-based file instance, in the same order as DefinitionData.Files. Files exposes
        /// a read-only view over this same list.
        /// </summary>
        private SortedList<ushort, IDsiFileItem> m_files;

        #endregion

        #region Constructors/Finalizers

        /// <summary>
        /// Registers adapters once per type for definition, language, connection, live and UI
        /// handling. They are keyed by the module guid, or by the guid paired with the DPI
        /// connection type. Each assignment replaces any adapter already held under the same key.
        /// </summary>
        static DsiFileGroupsClass()
        {
            // register Iuxml adapters

            // definition document
            var guidd = new Guid(IDsiFileGroupsGuid);

            // The indexer assignment replaces rather than adds, so running this twice cannot throw
            // on a duplicate key.
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[guidd] = new FileGroupsDefinitionIuxmlAdapter();

            // language document
            StdDriveAdapters.IudxLangAdapters[guidd] = new FileGroupsLanguageIuxmlAdapter();

            // connection definition documents
            var dataToConnectionId = new DataToConnectionId(guidd, typeof(DpiMessage).GUID);
            // Initialize looks this factory up again with the primary connection type to attach
            // read sources to each file.
            Adapters.ChangingDataToSourceAdapterFactories[dataToConnectionId] = new FileGroupsDpiLiveAdapterFactory();
            Adapters.DefinitionConnectionAdapters[dataToConnectionId] = new FileGroupsDefinitionDpiAdapter();

            // connection language documents
            StdDriveAdapters.ConnectionLangAdapters[dataToConnectionId] = new FileGroupsLanguageDpiAdapter();

            // device file document
            Adapters.RecordDownloadAdapters[dataToConnectionId] = new FileGroupsUploadDownloadAdapter(null);
            // This adapter is kept in a local and registered once under the guid.
            var adapter = new FileGroupsLiveIuxmlAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[guidd] = adapter;

            // register UI adapters
            Adapters.LiveUtilityAdapters[guidd] = new FileGroupsLiveUtilityAdapter();
        }

        /// <summary>
        /// The base class receives the fixed module guid that the adapters above are keyed by.
        /// </summary>
        public DsiFileGroupsClass()
            : base(new Guid(IDsiFileGroupsGuid))
        {
            m_files = new SortedList<ushort, IDsiFileItem>();
            // Callers get a read-only wrapper over m_files, so only Initialize adds files.
            Files = new ReadOnlySortedList<ushort, IDsiFileItem>(m_files);
        }

        #endregion

        #region Properties/Indexers/Events

        /// <summary>
        /// The definition data. This becomes invalid after initialize.  Use <see cref="DsiFileGroupsClass.Files"/>
        /// </summary>
        public FileGroupsDefinitionData DefinitionData
        {
            [DebuggerStepThrough]
            get { return m_definitionData; }
            [DebuggerStepThrough]
            set
            {
                // A null definition is rejected, because Initialize enumerates
                // DefinitionData.Files without a check.
                Guard.ArgumentNotNull(value, "value");
                m_definitionData = value;
            }
        }

        /// <inheritdoc/>
        public override bool IsSupported
        {
            get
            {
                // Boot mode turns the feature off. Initialize then returns at once, and
                // GetLiveData returns null.
                return !DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode);
            }
        }

        /// <summary>
        /// Gets the files in this instance keyed by instance number
        /// </summary>
        public ReadOnlySortedList<ushort, IDsiFileItem> Files { get; private set; }
        #endregion

        #region Methods
        /// <inheritdoc/>
        protected override CacheableObject CloneWithoutData()
        {
            // Returns an empty instance. Data and files come from a later Initialize, not from
            // this copy.
            return new DsiFileGroupsClass();
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Spec'd requirements will have to deal.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "It's what we need")]
        protected override Version Initialize(TaskToken token)
        {
            // The base class is initialised first, so DeviceInfo and Owner are ready before
            // IsSupported and the cache registration below use them.
            base.Initialize(token);

            // if not supported
            if (!IsSupported)
            {
                // return success
                return Math2.Version0;
            }

            // register modifier adapter
            Owner.RecordCacheAdapters[DataGuid] = new FileGroupsLiveCacheAdapter(this);
            // The same kind of adapter is registered both for recording and for comparing cache
            // data of this module.
            Owner.CompareCacheAdapters[DataGuid] = new FileGroupsLiveCacheAdapter(this);
            
            // One adapter instance serves both upload and download, so either direction sees the
            // same groups.
            var mod = new FileGroupsUploadDownloadAdapter(this);
            DeviceInfo.UploadPort.UploadAdapters.Add(mod);
            DeviceInfo.DownloadPort.DownloadAdapters.Add(mod);
            // Instances start at 1 and follow definition order. SetLanguageData relies on this
            // when it maps instance N to language entry N-1. For three definition files the keys
            // are 1, 2 and 3.
            ushort instance = 1;
            foreach (FileGroupsDefinitionFileData fileData in DefinitionData.Files)
            {
                // Adding a key twice would throw. The counter only increases, so keys stay unique
                // within one Initialize call.
                m_files.Add(instance, new DsiFileItem(this, instance, fileData));
                instance++;
            }

            // get guid to trigger type
            object factoryObj;
            // A missing registration leaves factoryObj null. The as-cast also yields null for an
            // object of another type, and in both cases read sources are skipped.
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(new DataToConnectionId(DataGuid, Connection.PrimaryConnectionType), out factoryObj);
            var factory = factoryObj as IFileGroupsLiveAdapterFactory;

            // if success
            if (factory.IsNotNull())
            {
                foreach (DsiFileItem file in Files.Values)
                {
                    file.UpdateReadSources(factory);
                }
            }

            // pull version number from definition
            return DefinitionData.Version;
        }

        /// <summary>
        /// The argument is checked by Guard in the first line of the method, which is why the
        /// analyzer warning is suppressed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "Validation in code")]
        public void SetLanguageData(FileGroupsLanguageData data)
        {
            // Files with no matching language entry get empty language data instead of failing.
            // For example, with 2 entries, file 3 gets new FileGroupsLanguageFileData.
            Guard.ArgumentNotNull(data, "data");
            foreach (DsiFileItem file in Files.Values)
            {
                // get existing data
                FileGroupsLanguageFileData fileData;

                // if does not exist
                if (data.Files.Count < file.Instance)
                {
                    // create new data
                    fileData = new FileGroupsLanguageFileData();
                }
                else
                {
                    // get existing data
                    fileData = data.Files[file.Instance - 1];
                }

                // set it
                file.SetLanguageData(fileData);
            }
        }

        /// <summary>
        /// Sets the live data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="options">Options controling the update.</param>
        /// <param name="utcTimeStamp">The timestamp in UTC time.</param>
        /// <param name="updater">The collection to add data that has been changed by this invocation</param>
        public void SetLiveData(FileGroupsLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // Every known file and every editable group is set, even when data leaves them out. A
            // missing file or group gets empty data, and SetDataOrDefault is then called with that
            // empty data.
            foreach (var fileItem in Files)
            {
                FileGroupsLiveFileData fileData;
                if (!data.FileData.TryGetValue(fileItem.Key, out fileData))
                {
                    // if does not exist

                    // create new
                    fileData = new FileGroupsLiveFileData();
                }

                foreach (var groupItem in fileItem.Value.Groups)
                {
                    // Only editable groups carry live values. Fixed groups keep whatever the
                    // definition gives them.
                    if (!groupItem.Value.Descriptor.HasFlag(DpiFileGroupDescriptor.Writable))
                    {
                        // if not editable
                        continue;
                    }

                    // get data
                    FileGroupsLiveGroupData groupData;

                    // if does not exist
                    if (!fileData.GroupData.TryGetValue(groupItem.Key, out groupData))
                    {
                        // create empty
                        groupData = new FileGroupsLiveGroupData();
                    }

                    // set name 
                    groupItem.Value.GroupName.SetDataOrDefault(groupData.Name, options, utcTimeStamp, updater);

                    // if elements present
                    if (groupData.Elements.IsNotNull())
                    {
                        // set normally
                        groupItem.Value.CustomElements.SetDataOrDefault(groupData.Elements.AsReadOnly(), options, utcTimeStamp, updater);
                    }
                    else
                    {
                        // set default
                        groupItem.Value.CustomElements.SetDataOrDefault(null, options, utcTimeStamp, updater);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the live data.
        /// </summary>
        /// <param name="loadTypes">The load Types.</param>
        /// <param name="options">Any Options</param>
        /// <returns>The live data, or null if unsupported or no group is editable</returns>
        public FileGroupsLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // Null means there is nothing to record. This happens when the device is in boot mode
            // or no file has an editable group.
            if (!IsSupported || !Files.Values.Any(x => x.Groups.Values.Any(y => y.Descriptor.HasAnyFlag(DpiFileGroupDescriptor.Writable))))
            {
                // if unsupported  or no Editable groups
                return null;
            }

            // Header fields are filled before the value check, so a request without
            // RecordTypes.Value still returns a versioned empty record.
            FileGroupsLiveData ret = new FileGroupsLiveData();
            ret.RecordType = loadTypes;
            ret.Version = ObjectVersion;
            if (!loadTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                // if no data requested
                return ret;
            }

            foreach (var fileItem in Files)
            {
                foreach (var groupItem in fileItem.Value.Groups)
                {
                    // foreach Editable group

                    // if not editable
                    if (!groupItem.Value.Descriptor.HasFlag(DpiFileGroupDescriptor.Writable))
                    {
                        continue;
                    }

                    // A file entry is created only when it first has an editable group. Files
                    // without any editable group never appear in FileData.
                    FileGroupsLiveFileData fileData;
                    if (!ret.FileData.TryGetValue(fileItem.Key, out fileData))
                    {
                        // if value not present
                        // add value
                        fileData = new FileGroupsLiveFileData();
                        ret.FileData[fileItem.Key] = fileData;
                    }

                    // Every editable group gets an entry even when nothing differs from its
                    // default. Name and Elements then stay at their unset values.
                    FileGroupsLiveGroupData groupData = new FileGroupsLiveGroupData();
                    fileData.GroupData[groupItem.Key] = groupData;

                    string name = groupItem.Value.GroupName.Data.Value;

                    // if loading full
                    if (options.HasAnyFlag(GetLiveDataOptions.SaveDefaultDataAlso) || name != groupItem.Value.GroupName.Default.Value)
                    {
                        groupData.Name = name;
                    }

                    var value = groupItem.Value.CustomElements.Data.Value;

                    // if loading full or changed
                    if (options.HasAnyFlag(GetLiveDataOptions.SaveDefaultDataAlso) || !value.SequenceEqual2(groupItem.Value.CustomElements.Default.Value))
                    {
                        groupData.Elements = value;
                    }
                }
            }

            return ret;
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We can't rethrow from here.")]
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            // try to get group
            string itemPath;
            // The path must begin with a group prefix such as "File_1_Group_3_". Whatever follows
            // it decides which changing data is returned.
            IDsiGroupItem group = TryGetGroup(this, pathId, out itemPath);

            // if not found
            if (group.IsNull())
            {
                // return
                changingData = null;
                return false;
            }

            // if value
            if (itemPath == s_NamePathSuffix)
            {
                changingData = group.GroupName;
            }
            else
            {
                changingData = group.CustomElements;
            }

            // False when the chosen member of the group is null, not only when the group is
            // missing.
            return changingData.IsNotNull();
        }
        #region Properties/Indexers/Events

        /// <inheritdoc/>
        public override string Description
        {
            get { return Resources.FileGroups_Description; }
        }
        #endregion
        /// <summary>
        /// gets the path id respresenting a given group.
        /// </summary>
        public static string GetPathIdToGroup(IDsiGroupItem group)
        {
            // For file 2, group 5 this gives "File_2_Group_5_". The trailing underscore is needed,
            // because TryGetGroup skips exactly one character after the group number.
            return s_FilePathPrefix + group.File.Instance.ToDecString() + s_GroupPathPart + group.Instance.ToDecString() + "_";
        }

        /// <summary>
        /// gets a groupModel from a file by pathid, also outs the End of the path prefix.
        /// </summary>
        /// <param name="itemPath">The suffix after the group item is found, rest of the path id or null if a group is not found</param>
        /// <returns>The found group or null if not found.</returns>
        public static IDsiGroupItem TryGetGroup(IDsiFileGroupsClass manager, string path, [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Sorry, this is a known exception")] out string itemPath)
        {
            // Null unless a group is found, as the out-parameter contract states.
            itemPath = null;

            // start matching for file
            string pathRegex = s_FilePathPrefix + "[0-9]+" + s_GroupPathPart + "[0-9]+_";

            // get match
            Match match = Regex.Match(path, pathRegex);

            // if there is no match
            if (!match.Success || match.Index != 0)
            {
                // return null
                return null;
            }

            // match for file
            pathRegex = "[0-9]+";
            // With the prefix confirmed at index 0, the first run of digits is the file instance
            // and the next run is the group instance.
            match = Regex.Match(path, pathRegex);
            // A number too large for ushort depends on ParseIntegerUShort's handling. It is not
            // guarded here.
            ushort fileInstance = match.Value.ParseIntegerUShort();

            // match for groupnumber
            match = match.NextMatch();
            ushort groupInstance = match.Value.ParseIntegerUShort();

            // find the file
            IDsiFileItem file;
            // Parsed numbers that name no existing file or group return null and leave itemPath
            // null.
            if (!manager.Files.TryGetValue(fileInstance, out file))
            {
                return null;
            }

            // try to get the group
            IDsiGroupItem group;
            if (!file.Groups.TryGetValue(groupInstance, out group))
            {
                // return null
                return null;
            }

            // get the suffix path
            itemPath = path.Substring(match.Index + match.Length + 1);

            // return group
            return group;
        }

        #endregion
    }
}

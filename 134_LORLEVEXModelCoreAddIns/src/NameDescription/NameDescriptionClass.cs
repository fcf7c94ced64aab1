/*
 * Keeps a device's name, description and optional flag as three writable values that this object
 * manages, and moves them to and from NameDescriptionLiveData records. The static constructor
 * registers a live-utility adapter and an Iuxml adapter under the class GUID once for the type.
 * Initialize must run before live data is set, because it decides whether the instance is
 * node-level and, if it is not, registers a cache adapter with the owner. SetLiveData and
 * GetLiveData touch the values only for static-data records, and TryGetChangingData resolves a
 * path id to one of the three values.
 */
using System;
using System.Xml.Serialization;
using LORLEVEX.Model.Core.AddIns.Properties;

using LORLEVEX.Utilities;


using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.Core.AddIns.NameDescription.Interfaces;
using LORLEVEX.Model.Core.Iuxml;



namespace LORLEVEX.Model.Core.AddIns.NameDescription
{
    internal class NameDescriptionClass : ModuleData, INameDescriptionClass
    {
        /// <summary>
        /// This text must match the Guid attribute on INameDescriptionClass, because it is both the
        /// base-constructor id and the key for every adapter registration.
        /// </summary>
        internal const string INameDescriptionGuid = "384E105C-288B-4115-BC13-B97927683BC0";

        /// <summary>
        /// Returned by ObjectVersion, so Initialize reports it and GetLiveData stamps it on every
        /// record.
        /// </summary>
        public static readonly Version Version1 = new Version(1, 0);

        /// <summary>
        /// Path names handed to each value's constructor; TryGetChangingData later matches incoming
        /// path ids against those values' PathId.
        /// </summary>
        private const string s_DeviceName = "DeviceName";
        private const string s_DeviceDescription = "DeviceDescription";
        private const string s_NodeName = "NodeName";
        private const string s_NodeDescription = "NodeDescription";
        private const string s_IsOptional = "IsOptional";

        public INameValue DeviceName { get; private set; }
        public IDescriptionValue DeviceDescription { get; private set; }
        public bool IsNodeNameDescription { get; private set; }
        public IOptionalValue IsOptional { get; private set; }

        /// <summary>
        /// Runs once per type before first use, so the adapters are registered before any instance
        /// exists, and all instances share them.
        /// </summary>
        static NameDescriptionClass()
        {
            var guid = Guid.Parse(INameDescriptionGuid);

            Adapters.LiveUtilityAdapters[guid] = new NameDescriptionLiveUtilityAdapter();

            var iuxmlAdapter = new NameDescriptionLiveIuxmlAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[guid] = iuxmlAdapter;
        }

        /// <summary>
        /// Each value gets this object as its manager, a path name and a localized label from
        /// Resources.
        /// </summary>
        public NameDescriptionClass()
            : base(Guid.Parse(INameDescriptionGuid))
        {
            DeviceName = new NameValue(this, s_DeviceName, Resources.Desc_Name);
            DeviceDescription = new DescriptionValue(this, s_DeviceDescription, Resources.Desc_Description);
            IsOptional = new OptionalValue(this, s_IsOptional, Resources.Desc_IsOptional);
        }

        protected override Version Initialize(TaskToken token)
        {
            // The instance counts as node-level when Owner.IsNull() holds; only owned instances
            // register a cache adapter.
            this.IsNodeNameDescription = Owner.IsNull();
            if (!this.IsNodeNameDescription)
            {
                Owner.RecordCacheAdapters[DataGuid] = new NameDescriptionLiveCacheAdapter(this);
            }
            return this.ObjectVersion;
        }

        public void SetLiveData(NameDescriptionLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // Records without the StaticData flag leave all three values unchanged.
            if (data.RecordType.HasFlag(RecordTypes.StaticData))
            {
                var name = data.Name;
                // Fallback applies only on a node-level instance: a null incoming name with
                // ApplicationName "X" becomes "X", but an empty ApplicationName leaves the name
                // null.
                if (this.IsNodeNameDescription && name.IsNull() && !String.IsNullOrEmpty(this.Node.ApplicationName))
                {
                    name = this.Node.ApplicationName;
                }

                DeviceName.SetDataOrDefault(name, options, utcTimeStamp, updater);
                DeviceDescription.SetDataOrDefault(data.Description, options, utcTimeStamp, updater);
                // The optional flag is written with SetData and no options, unlike the two
                // strings, which go through SetDataOrDefault.
                IsOptional.SetData(data.IsOptional, utcTimeStamp, updater);
            }
        }

        public NameDescriptionLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // IsSupported below always returns true, so this class returns a record rather than
            // null.
            if (!this.IsSupported) { return null; }

            var data = new NameDescriptionLiveData();
            data.Version = this.ObjectVersion;

            // Without StaticData in loadTypes, the record carries only Version, with Name and
            // Description unset and IsOptional at its initial true.
            if (loadTypes.HasFlag(RecordTypes.StaticData))
            {
                data.RecordType |= RecordTypes.StaticData;
                data.Name = this.DeviceName.GetDataOrNullIfDefaultClass(options);
                data.Description = this.DeviceDescription.GetDataOrNullIfDefaultClass(options);
                data.IsOptional = this.IsOptional.Data.Value;
            }

            return data;
        }

        public override bool IsSupported
        {
            get { return true; }
        }

        protected override Version ObjectVersion
        {
            get { return Version1; }
        }

        /// <summary>
        /// Checks DeviceName, then DeviceDescription, then IsOptional; it returns false with
        /// changingData null when none of their PathId values equal pathId.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;

            if (pathId == this.DeviceName.PathId)
            {
                changingData = DeviceName;
            }
            else if (pathId == this.DeviceDescription.PathId)
            {
                changingData = DeviceDescription;
            }
            else if (pathId == this.IsOptional.PathId)
            {
                changingData = IsOptional;
            }

            return changingData.IsNotNull();
        }

        public override string Description
        {
            get { return Resources.DeviceDescription_Description; }
        }
        /// <summary>
        /// Builds a fresh instance whose three values are newly created defaults; no current data
        /// is copied.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new NameDescriptionClass();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// Holds no datalink state except DatalinkParameters; every other member forwards to the
    /// handler resolved from the port's virtual module and falls back to empty, false or
    /// NotAssociated when none is found.
    /// </summary>
    internal class Proxy750CommIoClass : DpiModuleData, IDpiCommIoClass
    {
        /// <summary>
        /// Delegates methods to controlling firmware version CommIO class.
        /// </summary>
        private IDpiCommIoClass ProxiedCommIoClass
        {
            get
            {
                // The lookup is retried on every access until a handler is found, then cached for
                // the life of this instance; a null result is never cached, so a handler that
                // appears later is still picked up.
                if (m_proxiedCommIoClass == null)
                {
                    IStdDriveCommIoClass commIo = null;
                    ((IStdDriveModule)Port.Virtual)?.TryGetCommIo( out commIo );
                    // A handler that exists but does not implement IDpiCommIoClass is treated the
                    // same as no handler, so every member falls back to its default.
                    m_proxiedCommIoClass = commIo as IDpiCommIoClass;
                }
                return m_proxiedCommIoClass;
            }
        }
        private IDpiCommIoClass m_proxiedCommIoClass;


        /// <summary>
        /// Gets / Sets the datalinks parameters group.
        /// </summary>
        public ISet<ushort> DatalinkParameters { get; set; }

        /// <summary>
        /// Returns True if this <see cref="CommIoClass"/> implementation models shared parameters.
        /// </summary>
        public bool HasSharedIoParameters
        {
            [DebuggerStepThrough]
            get { return ProxiedCommIoClass?.HasSharedIoParameters ?? false; }
        }

        /// <summary>
        /// Returns True IsSupported property of this <see cref="CommIoClass"/> implementation.
        /// </summary>
        public override bool IsSupported
        {
            get { return ProxiedCommIoClass?.IsSupported ?? false; }
        }

        /// <summary>
        /// Returns True if the Datalink values are valid in the active or regenerative motor control modes.
        /// </summary>
        public bool IsValidDatalinks
        {
            get { return ProxiedCommIoClass?.IsValidDatalinks ?? false ; }
        }

        /// <summary>
        /// Returns the current block type.
        /// </summary>
        public IoParameterSetType CurrentBlockType
        {
            [DebuggerStepThrough]
            get { return ProxiedCommIoClass?.CurrentBlockType ?? IoParameterSetType.None; }
        }

        #region Constructors/Destructor
        /// <summary>
        /// The base is keyed by the IDpiCommIoClass interface GUID, which SecondaryKeys also lists,
        /// so this instance can be found under the same key as the handler it forwards to.
        /// </summary>
        public Proxy750CommIoClass() : base(typeof(IDpiCommIoClass).GUID)
        {

        }
        #endregion Constructors/Destructor

        #region Functions

        /// <summary>
        /// Initialize this CommIO class.
        /// Expects the Owning Module instance to be set prior to being called.
        /// </summary>
        protected override Version Initialize( TaskToken token )
        {
            // No setup of its own is done; the handler is resolved lazily on first use rather than
            // here.
            base.Initialize(token);
            return ObjectVersion;
        }

        /// <summary>
        /// Returns the instance of <see cref="ChangingData"/> as requested by <paramref name="pathId"/>.
        /// </summary>
        /// <param name="pathId">The path to the property for which <see cref="ChangingData"/> is requested.
        /// The path values are relative to the current node instance.</param>
        /// <param name="changingData">The resulting <see cref="ChangingData"/> as defined by the target 
        /// <see cref="IntrospectionAttribute"/>s associated with the instance of <see cref="DataManager"/>.</param>
        /// <returns>True if <see cref="ChangingData"/> is found for the requested <paramref name="pathId"/>.</returns>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            // Assigned first so the out parameter is null when the null-conditional skips the
            // call.
            changingData = null;
            return ProxiedCommIoClass?.TryGetChangingData(pathId, out changingData) ?? false;
        }

        /// <summary>
        /// Return a short descriptive string
        /// </summary>
        public override string Description
        {
            get
            {
                return Properties.Resources.Datalinks_Description;
            }
        }

        /// <summary>
        /// Allocates a new copy of this instance.
        /// The new object MUST also be downcast-able to the type, <see cref="Proxy750CommIoClass"/>.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            // The clone starts with no cached handler; it resolves its own through its Port on
            // first use.
            return new Proxy750CommIoClass();
        }

        /// <summary>
        /// Gets the collection of datalinks to be sent to the drive during an output assembly write.
        /// </summary>
        public IList<IStdDriveDatalinkValue> ToDeviceDatalinks
        {
            // A new empty list is built on each call when there is no handler, so changes made to
            // it by a caller are not kept.
            get { return ProxiedCommIoClass?.ToDeviceDatalinks ?? new List<IStdDriveDatalinkValue>(); }
        }

        /// <summary>
        /// Gets the collection of datalinks to be sent to the network during an input assembly read.
        /// </summary>
        public IList<IStdDriveDatalinkValue> ToNetworkDatalinks
        {
            get { return ProxiedCommIoClass?.ToNetworkDatalinks ?? new List<IStdDriveDatalinkValue>(); }
        }

        public uint ByteSizeofDatalinks
        {
            // With no handler this reports a fallback size of 4 bytes, so size calculations still
            // get a non-zero value.
            get { return ProxiedCommIoClass?.ByteSizeofDatalinks ?? 4u; }
        }

        /// <summary>
        /// Sets the active 32-bit block of data to be sent to/from
        /// the drive during communiations based on the I/O parameters.
        /// </summary>
        public void BlockParameters( IoParameterSetType blockType, Result blockResult )
        {
            // Without a handler the call is silently dropped and blockResult is left untouched.
            if( ProxiedCommIoClass.IsNotNull() )
            {
                ProxiedCommIoClass.BlockParameters( blockType, blockResult );
            }
        }

        /// <summary>
        /// Gets the parameter set to be used for communication.
        /// </summary>
        public List<IDpiBasicParameterItem> GetCommIoParameters( IoParameterSetType type )
        {
            // Only handlers that also implement IDpiCommunicationClass can supply parameters; any
            // other handler, or none, yields an empty list rather than null.
            return (ProxiedCommIoClass as IDpiCommunicationClass)?.GetCommIoParameters( type ) ??
                   new List<IDpiBasicParameterItem>();
        }

        public IoParameterSetType CompareClassNotParameters
        {
            get { return ProxiedCommIoClass?.CompareClassNotParameters ?? IoParameterSetType.None; }
            set
            {
                // Without a handler the value is discarded, and the getter goes on returning
                // NotAssociated.
                if( ProxiedCommIoClass.IsNotNull() )
                {
                    ProxiedCommIoClass.CompareClassNotParameters = value;
                }
            }
        }

        /// <summary>
        /// Generates a new tags to be exported to the controller in a defined tag format.
        /// Updates internal data IO data set with repsective tag I/O values.
        /// </summary>
        /// <returns>List of the controller output tag to drive input data.</returns>
        public IList<IStdDriveCommIoTag> GenerateToControllerCommIoTagData()
        {
            return ProxiedCommIoClass?.GenerateToControllerCommIoTagData() ?? new List<IStdDriveCommIoTag>();
        }

        /// <summary>
        /// Generates a new tags to be exported to the controller in a defined tag format.
        /// Updates internal data IO data set with repsective tag I/O values.
        /// </summary>
        /// <returns>List of the controller output tag to drive input data.</returns>
        public IList<IStdDriveCommIoTag> GenerateFromControllerCommIoTagData()
        {
            return ProxiedCommIoClass?.GenerateFromControllerCommIoTagData() ?? new List<IStdDriveCommIoTag>();
        }

        /// <summary>
        /// Generates a new tags to be exported to the controller in a defined tag format.
        /// Updates internal data IO data set with repsective tag I/O values.
        /// </summary>
        /// <returns>List of the controller output tag to drive input data.</returns>
        public Response<IList<IStdDriveCommIoTag>> GenerateEnglishToControllerCommIoTagData()
        {
            // With no handler, an empty tag list is wrapped with DateTime.MinValue as its time
            // stamp, which callers can use to tell it apart from a real response.
            return ProxiedCommIoClass?.GenerateEnglishToControllerCommIoTagData() ?? new Response<IList<IStdDriveCommIoTag>>( new List<IStdDriveCommIoTag>(), DateTime.MinValue );
        }

        /// <summary>
        /// Generates a new tags to be exported to the controller in a defined tag format.
        /// Updates internal data IO data set with repsective tag I/O values.
        /// </summary>
        /// <returns>List of the controller output tag to drive input data.</returns>
        public Response<IList<IStdDriveCommIoTag>> GenerateEnglishFromControllerCommIoTagData()
        {
            return ProxiedCommIoClass?.GenerateEnglishFromControllerCommIoTagData() ?? new Response<IList<IStdDriveCommIoTag>>( new List<IStdDriveCommIoTag>(), DateTime.MinValue );
        }

        #region Datalink Data Object Support
        /// <summary>
        /// Sets the LiveData instance
        /// </summary>
        /// <param name="data">The <see cref="IDataManagerHolder"/> of type LiveData</param>
        /// <param name="options"><see cref="SetLiveDataOptions"/> to use when setting LiveData</param>
        public void SetLiveData( CommIoLiveData data, SetLiveDataOptions options, System.DateTime utcTimeStamp, UpdatedDataSet updater )
        {
            (ProxiedCommIoClass as IDpiCommunicationClass)?.SetLiveData( data, options, utcTimeStamp, updater );
        }

        /// <summary>
        /// Gets the subset of LiveData as requested
        /// </summary>
        /// <returns>An <see cref="IDataManagerHolder"/> of type LiveData</returns>
        /// <param name="loadTypes">The <see cref="RecordTypes"/> required to be loaded into the copied instance of LiveData.</param>
        /// <param name="options">The <see cref="GetLiveDataOptions"/> used to retrieve a copy of live data.</param>
        public CommIoLiveData GetLiveData( RecordTypes loadTypes, GetLiveDataOptions options )
        {
            // Unlike the list members, this returns null when there is no handler or it is not an
            // IDpiCommunicationClass, so callers must check the result.
            return (ProxiedCommIoClass as IDpiCommunicationClass)?.GetLiveData( loadTypes, options );
        }
        #endregion

        #endregion Function

        #region Interface Properties

        public IEnumerable<Guid> SecondaryKeys
        {
            // Registers this instance under both the standard and the DPI CommIo interface GUIDs,
            // so lookups by either interface find it.
            get { return new [] { typeof(IStdDriveCommIoClass).GUID, typeof(IDpiCommIoClass).GUID }; } 
        }

		#endregion Interface Properties
    }
}

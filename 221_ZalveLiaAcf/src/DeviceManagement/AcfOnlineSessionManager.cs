using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The basic provider of the object model implementation for <see cref="IAcfOnlineSessionManager"/>.
    /// </summary>
    /// <threadsafety
    ///     level="None"
    ///     meaning="See individual members for their thread safety."
    /// />
    public partial class AcfOnlineSessionManager : AcfOnlineSession,
        IAcfOnlineSessionManager
    {
        #region Private Fields

        // lazy, the initial value set to null
        private IAcfCollection<IAcfNetwork> networks;

        // lazy, the initial value set to null
        private IAcfCollection<IAcfDownloadType> downloadTypes;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Contains the implementation of the <see cref="Connect"/> method.
        /// </summary>
        /// <param name="node">
        /// The node which represent a network device.
        /// </param>
        /// <returns>
        /// An object which represent the connection between the target device and this provider.
        /// </returns>
        /// <remarks>
        /// <para>
        /// To connect with the target device, the calling the <see cref="Connect"/> method and
        /// calling this <see cref="ConnectCore"/> function are must be paired.
        /// </para>
        /// </remarks>
        protected virtual IAcfOnlineSession ConnectCore(IAcfDeviceNode node)
        {
            // The base manager makes no connection and returns null; Connect returns whatever this
            // gives.
            return null;
        }

        /// <summary>
        /// Caches the result of CreateNetworksCore; a null result is not cached, so the factory
        /// runs again on the next read of Networks.
        /// </summary>
        private IAcfCollection<IAcfNetwork> InitializeNetworks()
        {
            // Base CreateNetworksCore returns null, so Networks is null until a derived class
            // overrides it.
            networks = CreateNetworksCore();
            return networks;
        }

        /// <summary>
        /// Contains the implementation of the <see cref="IAcfNetworkFactory.Create"/> method.
        /// </summary>
        /// <param name="networkInfo">
        /// An information describes the local communication attributs.
        /// </param>
        /// <returns>
        /// An object which represents a network.
        /// </returns>
        protected virtual IAcfNetwork CreateCore(IAcfNetworkInfo networkInfo)
        {
            // The base class creates nothing; callers of Create receive null unless this is
            // overridden.
            return null;
        }

        /// <summary>
        /// Contains the implementation of the <see cref="AcfDeviceNodeFactory.Create"/> method.
        /// </summary>
        /// <param name="connectInfo">
        /// An object which represent a connection information.
        /// </param>
        /// <returns>
        /// An object which represent a network device.
        /// </returns>
        protected virtual IAcfDeviceNode CreateCore(IAcfConnectionInfo connectInfo)
        {
            // Overload chosen by argument type; the base returns no device node.
            return null;
        }

        /// <summary>
        /// Contains the implementation of the <see cref="StopMonitoring"/> method.
        /// </summary>
        /// <param name="monitoringSession">
        /// The monitoring session which manage the variables expects to be stopping monitored.
        /// </param>
        /// <remarks>
        /// <para>
        /// If the all variables managed by <paramref name="monitoringSession"/> parameter are stopped monitored, 
        /// the monitoring session object is aborted. 
        /// </para>
        /// </remarks>
        protected virtual void StopMonitoringCore(IAcfMonitoringSession monitoringSession)
        {
        }

        /// <summary>
        /// Contains the implementation of the <see cref="Networks"/> property.
        /// </summary>
        /// <returns>
        /// The collection of networks handled by the facility.
        /// </returns>
        protected virtual IAcfCollection<IAcfNetwork> CreateNetworksCore()
        {
            // Returning null leaves Networks null and makes the lazy getter call this again on
            // every access.
            return null;
        }

        /// <summary>
        /// Gets the collection of download types supported by the this instance.
        /// </summary>
        /// <returns>
        /// The supported download types.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method lazily creates the collection of download types just in the first time it is calllled and 
        /// lets the subsequent calls to return the collection previously created.
        /// </para>
        /// </remarks>
        private IAcfCollection<IAcfDownloadType> InitializeDownloadTypes()
        {
            // Same caching rule as InitializeNetworks: a null result is not kept, so the factory
            // is retried on each access.
            downloadTypes = CreateDownloadTypesCore();
            return downloadTypes;
        }

        /// <summary>
        /// When overridden in a derived class, creates the collection of download types which is supported by the object.
        /// </summary>
        /// <returns>
        /// The supported download types. The actual type of the collection is the derived class which support the collection interface.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Derived class should implement this method to provide its own implementation,
        /// It is recomended that the actual type of the collection should support the collection interface which is
        /// mostly use by its clients.
        /// </para>
        /// </remarks>
        protected virtual IAcfCollection<IAcfDownloadType> CreateDownloadTypesCore()
        {
            // Null here makes DownloadTypes return null rather than an empty collection.
            return null;
        }
        
        /// <summary>
        /// Returns the document location table which is used for converting target location to the document location.
        /// </summary>
        /// <param name="context">
        /// The context which the document line table is searched from.
        /// </param>
        /// <returns>
        /// The document location table.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Derived classes should override this method to supply the document location table.
        /// </para>
        /// </remarks>
        protected virtual IList GetDocumentLocationTable(IAcfPou context)
        {
            // The default table is an empty list of Int32, never null, so callers can enumerate it
            // without a null check.
            return new List<Int32>();
        }

        #endregion

        #region IOnlineSessionManager Members

        /// <summary>
        /// Registers a device by supplying a communicating information.
        /// </summary>
        /// <param name="node">
        /// Network object which holds all information to communicate to model device.
        /// </param>
        /// <returns>
        /// An object which represent a connection to communicate with device.
        /// </returns>
        public IAcfOnlineSession Connect(IAcfDeviceNode node)
        {
            // No null check on node; the core method receives it as given.
            return ConnectCore(node);
        }

        /// <summary>
        /// Creates a network identified by a given <paramref name="networkInfo"/> parameter.
        /// </summary>
        /// <param name="networkInfo">
        /// An information identifying a network.
        /// </param>
        /// <returns>
        /// An object which represents a network.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The configuration the designed local environment is must be imported in order to have network information.
        /// </para>
        /// </remarks>
        public IAcfNetwork Create(IAcfNetworkInfo networkInfo)
        {
            // No validation; a null networkInfo reaches CreateCore unchanged.
            return CreateCore(networkInfo);
        }

        /// <summary>
        /// Creates and return an implementation instance of the <see cref="IAcfDeviceNode"/> interface.
        /// which represent a networked device defined by a given connection information in <paramref name="connectInfo"/> parameter.
        /// </summary>
        /// <param name="connectInfo">
        /// An information setting to communicate through a network.
        /// </param>
        /// <returns>
        /// An <see cref="IAcfDeviceNode"/> object configuring with.
        /// </returns>
        public IAcfDeviceNode Create(IAcfConnectionInfo connectInfo)
        {
            // Forwarded without checks; the result is null unless CreateCore is overridden.
            return CreateCore(connectInfo);
        }

        /// <summary>
        /// Starts a monitoring process identified by a given monitoring information.
        /// </summary>
        /// <param name="variables">
        /// The variables which value will be monitored, the variable may be one of several types, depended on its container.
        /// </param>
        /// <param name="updateRate">
        /// A monitoring rate in milliseconds.
        /// </param>
        /// <param name="context">
        /// The source object path from which searching a variable identified by <paramref name="variables"/> start.
        /// </param>
        /// <param name="physicalValueEnabled">
        /// Enable to use physical value of variable.
        /// </param>
        /// <param name="lockValueEnabled">
        /// Enable to lock value of monitored variable.
        /// </param>
        /// <returns>
        /// A <see cref="IAcfMonitoringSession"/> object which actually manage the monitoring session.
        /// </returns>
        [CLSCompliant(false)]
        public IAcfMonitoringSession StartMonitoring(ICollection<IAcfVariable> variables, UInt32 updateRate, String context, Boolean physicalValueEnabled, Boolean lockValueEnabled)
        {
            // Only the collection is checked; an empty collection or null elements reach the core
            // method.
            if (variables == null)
            {
                throw new ArgumentNullException("variables");
            }

            // updateRate is in milliseconds and is not checked, so zero is passed through as
            // given.
            return StartMonitoringCore(variables, updateRate, context, physicalValueEnabled, lockValueEnabled);
        }

        /// <summary>
        /// Starts a monitoring process identified by a given monitoring information.
        /// </summary>
        /// <param name="variables">
        /// The variables which value will be monitored, the variable may be one of several types, depended on its container.
        /// </param>
        /// <param name="updateRate">
        /// A monitoring rate in milliseconds.
        /// </param>
        /// <param name="context">
        /// The source object path from which searching a variable identified by <paramref name="variables"/> start.
        /// </param>
        /// <param name="physicalValueEnabled">
        /// Enable to use physical value of variable.
        /// </param>
        /// <param name="lockValueEnabled">
        /// Enable to lock value of monitored variable.
        /// </param>
        /// <returns>
        /// A <see cref="IAcfMonitoringSession"/> object which actually manage the monitoring session.
        /// </returns>
        [CLSCompliant(false)]
        public IAcfMonitoringSession StartMonitoring(ICollection<IAcfVariableAccess> variables, UInt32 updateRate, String context, Boolean physicalValueEnabled, Boolean lockValueEnabled)
        {
            // Same checks as the IAcfVariable overload; only a null collection is rejected here.
            if (variables == null)
            {
                throw new ArgumentNullException("variables");
            }

            // Resolves to the IAcfVariableAccess overload of StartMonitoringCore.
            return StartMonitoringCore(variables, updateRate, context, physicalValueEnabled, lockValueEnabled);
        }

        /// <summary>
        /// Stops a specified monitoring session.
        /// </summary>
        /// <param name="monitoringSession">
        /// A monitoring session to be stopped.
        /// </param>
        /// <remarks>
        /// <para>
        /// If the all variables managed by the <paramref name="monitoringSession"/> parameter are stopped monitoring, 
        /// the monitoring session object will has its every subscription is stopped and this means it could has no subscription.
        /// </para>
        /// </remarks>
        public void StopMonitoring(IAcfMonitoringSession monitoringSession)
        {
            // Null or already-stopped sessions are passed on unchecked; the base core method does
            // nothing.
            StopMonitoringCore(monitoringSession);
        }

        /// <summary>
        /// Starts a process to transfer data to the target.
        /// </summary>
        /// <param name="resource">
        /// The target of the transfer process.
        /// </param>
        /// <param name="isTransacted">
        /// Indicates whether or not the transfer process is atomic.
        /// </param>
        /// <param name="save">
        /// Indicates whether or not the transferred data should be saved to nonvolatile memory.
        /// </param>
        /// <param name="start">
        /// Indicates whether or not the target executable program is started after it is downloaded.
        /// </param>
        /// <param name="type">
        /// The defined value indicating the device download type.
        /// </param>
        /// <returns>
        /// An object to represent a download process.
        /// </returns>
        /// <remarks>
        /// <para>
        /// A downloading process will be kicked off once this function is complete. 
        /// </para>
        /// </remarks>
        public IAcfDownloadSession StartDownload(IAcfResource resource, bool isTransacted, bool save, bool start, int type)
        {
            // Same pass-through as the session provider: parameters are not checked and a null
            // session may be returned.
            IAcfDownloadSession ds = null;
            ds = StartDownloadCore(resource, isTransacted, save, start, type);
            return ds;
        }

        /// <summary>
        /// Starts a process to transfer data to the target asynchronously.
        /// </summary>
        /// <param name="resource">
        /// The target of the transfer process.
        /// </param>
        /// <param name="isTransacted">
        /// Indicates whether or not the transfer process is atomic.
        /// </param>
        /// <param name="save">
        /// Indicates whether or not the transferred data should be saved to nonvolatile memory.
        /// </param>
        /// <param name="start">
        /// Indicates whether or not the target executable program is started after it is downloaded.
        /// </param>
        /// <param name="type">
        /// The defined value indicating the device download type.
        /// </param>
        /// <returns>
        /// An object to represent an asynchronous download process.
        /// </returns>
        /// <remarks>
        /// <para>
        /// When this function return, a downloading process will be kicked off. 
        /// After the downloading process is done, <see cref="AcfDownloadSession.NotifyCompleted"/> method is called.
        /// </para>
        /// </remarks>
        public IAcfDownloadSession StartDownloadAsync(IAcfResource resource, bool isTransacted, bool save, bool start, int type)
        {
            // The returned session reports completion through its DownloadCompleted event.
            IAcfDownloadSession ds = null;
            ds = StartDownloadAsyncCore(resource, isTransacted, save, start, type);
            return ds;
        }

        /// <summary>
        /// Gets a value that represents overall status of downloading session.
        /// </summary>
        /// <value>
        /// Default <b>false</b>.
        /// </value>
        public virtual bool IsDownloading
        {
            // The base manager never reports a running download; derived classes override this to
            // track their sessions.
            get { return false; }
        }

        /// <summary>
        /// Starts a process to debug the target.
        /// </summary>
        /// <param name="resource">
        /// The target to be debugged.
        /// </param>
        /// <returns>
        /// An object which represent a debug process.
        /// </returns>
        /// <remarks>
        /// <para>
        /// A debug process will be kicked off once this function is complete. 
        /// </para>
        /// </remarks>
        public IAcfDebugSession StartDebug(IAcfResource resource)
        {
            // Forwards to the core method with no check on resource.
            return StartDebugCore(resource);
        }

        /// <summary>
        /// Starts an asynchronous process to debug the target.
        /// </summary>
        /// <param name="resource">
        /// The target to be debugged.
        /// </param>
        /// <returns>
        /// An object which represent a debug process.
        /// </returns>
        public IAcfDebugSession StartDebugAsync(IAcfResource resource)
        {
            // Forwards to the core method with no check on resource.
            return StartDebugAsyncCore(resource);
        }

        /// <summary>
        /// Occurs when the application is about to be debug launched to verify run time.
        /// </summary>
        /// <param name="library">
        /// An instance for verifying
        /// </param>
        /// <returns>
        /// VerifyOption enum value.
        /// </returns>
        public Int32 OnBeforeDebugLaunch(IAcfLibrary library)
        {
            // The result is an int, not an enum type, so any value the core method returns is
            // passed back unchecked.
            return OnBeforeDebugLaunchCore(library);
        }

        /// <summary>
        /// Gets the networks supported by the this target. 
        /// </summary>
        /// <value>
        /// Default: Collections of <see cref="IAcfNetwork"/> object.
        /// </value>
        public IAcfCollection<IAcfNetwork> Networks
        {
            // No lock, so concurrent first reads can each run CreateNetworksCore and one result is
            // dropped.
            get { return networks ?? InitializeNetworks(); }
        }

        /// <summary>
        /// Creates an empty local network definition.
        /// </summary>
        /// <returns>
        /// An object which represent a network.
        /// </returns>
        public IAcfNetwork CreateNetwork()
        {
            // Unlike Create(IAcfNetworkInfo), this takes no description and yields an empty
            // network definition.
            return CreateNetworkCore();
        }

        /// <summary>
        /// Starts a process to transfer data from a target to specific library
        /// of Automation Application Developer.
        /// </summary>
        /// <param name="receiverLibrary">
        /// The Automation Application library which will receive transferred data from Target.
        /// </param>
        /// <returns>
        /// A <see cref="IAcfUploadSession"/> object which represent transfer process.
        /// </returns>
        public IAcfUploadSession StartUpload(IAcfDeviceManagementLibrary receiverLibrary)
        {
            // Forwards to StartUploadCore with no check on receiverLibrary.
            return StartUploadCore(receiverLibrary);
        }

        /// <summary>
        /// Gets the collection of download types supported by the transfer process.
        /// </summary>
        /// <value>
        /// <para>
        /// The types of download supported by the transfer process.
        /// The actual collection type is a class which is derived from <see cref="AcfDownloadSessionProvider"/> class
        /// and support the <see cref="IAcfCollection{IAcfDownloadType}"/> interface.
        /// </para>
        /// <para>
        /// Defaults: collection of <see cref="IAcfDownloadType"/> object.
        /// </para>
        /// </value>
        /// <remarks>
        /// <para>
        /// By default, this properties always set to be the instance of the <see cref="Acf.AcfCollectionProvider{T}"/> class.
        /// </para>
        /// </remarks>
        public IAcfCollection<IAcfDownloadType> DownloadTypes
        {
            get
            {
                // Cached separately from any AcfDownloadSessionProvider instance, so the two can
                // hold different collections.
                return downloadTypes ?? InitializeDownloadTypes();
            }
        }


        /// <summary>
        /// Returns the document location table which is used for converting target location to the document location.
        /// </summary>
        /// <param name="context">
        /// The context which the document line table is searched from.
        /// </param>
        /// <returns>
        /// The document location table.
        /// </returns>
        public IList ConvertTargetToDocumentLocation(IAcfPou context)
        {
            // The default table is empty, so nothing converts until GetDocumentLocationTable is
            // overridden.
            return GetDocumentLocationTable(context);
        }

        #endregion OnlineSessionManager
    }
}

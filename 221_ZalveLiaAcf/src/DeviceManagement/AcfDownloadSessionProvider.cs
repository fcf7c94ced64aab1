using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    // this class have no implementation of StartDownloadCore, StartDownloadAsyncCore
    // classes which derived from this class have to overrides these two functions
    /// <summary>
    /// The basic provider of the object model implementation for <see cref="IAcfDownloadSessionProvider"/>.
    /// </summary>
    /// <threadsafety
    ///     level="None"
    ///     meaning="See individual members for their thread safety."
    /// />
    public partial class AcfDownloadSessionProvider : AcfOnlineSession, IAcfDownloadSessionProvider
    {
        #region Private Fields

        // lazy, the initial value set to null
        private IAcfCollection<IAcfDownloadType> downloadTypes;

        #endregion

        #region Protected Methods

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
            // CreateDownloadTypesCore returns null in the base class, and a null result is stored
            // as null, so the factory is called again on every read until an override returns a
            // collection.
            downloadTypes = CreateDownloadTypesCore();
            // The created collection is cached and handed out as the same instance on later reads,
            // so callers share it.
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
            // Returning null means no download types; DownloadTypes then returns null rather than
            // an empty collection.
            return null;
        }

        #endregion

        #region IDownloadSessionProvider Members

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
        /// Indicates whether or not the target executable program is started after it is transferred.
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
            // StartDownloadCore is supplied by a derived class; the returned session may be null
            // if the core method produces none.
            IAcfDownloadSession ds = null;
            // The flags and type are passed on unchanged; type is not checked against
            // DownloadTypes here.
            ds = StartDownloadCore(resource, isTransacted, save, start, type);
            return ds;
        }

        /// <summary>
        /// Starts an asynchronous process to transfer data to the target.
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
            // Completion of the asynchronous transfer is reported through the returned session's
            // DownloadCompleted event, not through this return value.
            IAcfDownloadSession ds = null;
            // No validation happens here, so null resources or unknown types reach the core method
            // as given.
            ds = StartDownloadAsyncCore(resource, isTransacted, save, start, type);
            return ds;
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
                // No lock guards this lazy creation, so two threads reading it at once can each
                // run CreateDownloadTypesCore and one result is lost.
                return downloadTypes ?? InitializeDownloadTypes();
            }
        }

        #endregion
    }
}

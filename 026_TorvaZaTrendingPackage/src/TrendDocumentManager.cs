namespace TorvaZa.TrendingPackage
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;
    using Nodes;

    /// <summary>
    /// Implements the document manager for the CAM.
    /// </summary>
    [System.Runtime.InteropServices.Guid("C97DD171-3022-454c-BE7F-00505461F4F7")]
    public class TrendDocumentManager : AcfService, IAcfDocumentManager
    {
        /// <summary>
        /// The project file extension.
        /// </summary>
        private const string TrendProjectFileExtension = ".trendlib";

        /// <summary>
        /// A collection of documents.
        /// </summary>
        private Dictionary<string, TrendingLib> libraries;

        private IServiceProvider hostServiceProvider;

        private TrendingLib library;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrendDocumentManager"/> class for a given host.
        /// </summary>
        /// <param name="host">The host service provider.</param>
        public TrendDocumentManager(IServiceProvider host) : base(host)
        {
            this.hostServiceProvider = host;
            this.libraries = new Dictionary<string, TrendingLib>();
        }

        /// <summary>
        /// Opens the document.
        /// </summary>
        /// <param name="moniker">The full path of the Trend file to open.</param>
        /// <returns>
        /// Returns the <see cref="IAcfDocument"/>.
        /// </returns>
        public IAcfDocument Bind(string moniker)
        {
            var file = new FileInfo(moniker);
            string type = file.Extension.ToLower(CultureInfo.InvariantCulture);
            // The extension is compared in lower case, so Library.TRENDLIB binds the same as
            // Library.trendlib; other files return null.
            if (type == TrendProjectFileExtension)
            {
                return this.GetProject(moniker);
            }

            return null;
        }

        /// <summary>
        /// Should be used to synchronize documents to files
        /// </summary>
        /// <param name="document">The document to synchronize</param>
        /// <returns> True if document is synchronized, false otherwise.</returns>
        public bool Synchronize(IAcfDocument document)
        {
            return true;
        }

        /// <summary>
        /// Gets the trend project from the service provider. If it is not there, loads from file 
        /// or move and load from installed location.
        /// </summary>
        /// <param name="moniker">Trend lib file to load.</param>
        /// <returns>The trend project.</returns>
        private TrendingLib GetProject(string moniker)
        {
            if (TrendNode.InstalledPath != null)
            {
                // Strips the trailing \Library.trendlib from the moniker to get the project
                // folder, for example C:\P\Trend\Library.trendlib gives C:\P\Trend.
                TrendNode.SetProjectPath(moniker.Replace(string.Format(CultureInfo.InvariantCulture, @"\Library{0}", TrendProjectFileExtension), string.Empty));
            }

            // Keys are lower-cased so monikers differing only in case share one cached library.
            var libraryKey = moniker.ToLower(CultureInfo.InvariantCulture);
            this.libraries.TryGetValue(libraryKey, out this.library);
            
            // A library is created and cached on first use of a moniker, or when the cached one
            // reports closed; otherwise the cached instance is returned.
            if (this.library == null || this.library.IsClosed)
            {
                this.library = new TrendingLib(this.hostServiceProvider);
                this.library.Load(moniker);
                this.libraries[libraryKey] = this.library;
            }

            return this.library;
        }
    }
}

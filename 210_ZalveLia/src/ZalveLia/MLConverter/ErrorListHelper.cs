using System;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// This helper method allows reporting errors and warnings from MLConverter build to the
    /// Error List. Please note that such errors might or might not be associated with a
    /// specific Acf.Pou.
    /// </summary>
    public sealed class ErrorListHelper : IDisposable
    {
        private ErrorListProvider _mObjErrorListProvider;

        /// <summary>
        /// Gets the error list provider to which MLConverter errors can be reported.
        /// </summary>
        /// <value>The error list provider.</value>
        public ErrorListProvider ErrorListProvider
        {
            get
            {
                // Created on first access; the provider name contains the assembly file version,
                // so every report in one session uses the same title.
                return _mObjErrorListProvider ??= new ErrorListProvider(Singleton<ServiceProviderContainer>.Instance.ServiceProvider)
                {
                    ProviderName = String.Format(Globalization.UIResources.ToolWindowTitle, AssemblyInformation.FileVersionWithRevision),
                    ProviderGuid = GuidList.ErrorListProviderGuid
                };
            }
        }

        #region IDiposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing,
        /// or resetting both unmanaged and managed resources.
        /// </summary>
        public void Dispose()
        {
            _mObjErrorListProvider?.Dispose();
            // Clearing the field means a later read of ErrorListProvider creates a new provider
            // instead of returning a disposed one.
            _mObjErrorListProvider = null;
        }

        #endregion
    }
}

using System;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.Acf.Aam;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// Listener implementation to get informed about solution being closed
    /// </summary>
    internal class ConverterPackageSolutionListener : SolutionListener
    {
        #region Construction
        /// <summary>
        /// Constructor to create solution listener
        /// </summary>
        public ConverterPackageSolutionListener(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        #endregion

        #region Overrides (SolutionListener)
        /// <summary>
        /// Is called after closing the solution.
        /// </summary>
        /// <param name="reserved">Reserved parameter; must be <c>null</c>.</param>
        /// <returns>S_OK if the method succeeds, otherwise an error code.</returns>
        protected override int OnAfterCloseSolutionCore(object reserved)
        {
            // Clears the converter's entries from the error list so that messages from a closed
            // solution are not left behind.
            Singleton<ErrorListHelper>.Instance.ErrorListProvider.Tasks.Clear();
            return base.OnAfterCloseSolutionCore(reserved);
        }
        #endregion
    }
}

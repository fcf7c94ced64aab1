/*
 * Pairs the content and filter view models for a blocking item. Both are fixed at construction and
 * exposed only through read-only properties.
 */
using LORLEVEX.Framework.Contracts.UI.Interfaces.Models;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.UI.Models
{
    public class UDCCoreBlockingItemModel : NotifyPropertyChanged, IUDCCoreBlockingItemModel
    {
        #region Private Fields

        private readonly object m_blockingContentViewModel;
        #endregion

        #region Constructor
        /// <summary>
        /// Either argument may be null, since nothing here checks them.
        /// </summary>
        public UDCCoreBlockingItemModel(object blockingContentViewModel, object blockingFilterViewModel)
        {
            m_blockingContentViewModel = blockingContentViewModel;
            m_blockingFilterViewModel = blockingFilterViewModel;
        }
        #endregion

        #region Public Methods

        public object BlockingContentViewModel => m_blockingContentViewModel;

        private readonly object m_blockingFilterViewModel;

        public object BlockingFilterViewModel => m_blockingFilterViewModel;
        #endregion
    }
}

/*
 * One row of a datatype-member grid. It wraps a member, raises change notifications for visibility
 * and the checked state, and creates a popup browser control when the member has a datalink
 * context.
 */
using System.Windows.Controls;
using LORLEVEX.PresentationModels;
using LORLEVEX.Utilities;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    public class DataGridObject : Utilities.WPF.NotifyPropertyChanged, IDataGridObject
    {
        #region Fields
        private System.Guid m_frameworkModalEventScope;
        private bool m_isChecked;
        #endregion

        #region Public Properties
        public IDatatypeMember Member { get; set; }

        public UserControl DibControl { get; set; }

        public bool IsVisible
        {
            get { return m_isVisible; }
            set
            {
                // Setting the current value returns early, so no PropertyChanged is raised.
                if (value == m_isVisible) { return; }
                m_isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        public bool IsChecked
        {
            get { return m_isChecked; }
            set
            {
                // Unlike IsVisible, every set raises PropertyChanged even when the value is
                // unchanged, so listeners such as InputOutputView apply child visibility again.
                m_isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }

        public bool IsParent { get; set; }
        /// <summary>
        /// Rows start visible. The owner sets a child row's visibility from its parent's checked
        /// state.
        /// </summary>
        private bool m_isVisible = true;
        #endregion

        #region Constructor
        public DataGridObject(IDatatypeMember member, System.Guid frameworkModalEventScope)
        {
            Member = member;
            m_frameworkModalEventScope = frameworkModalEventScope;
            InitializeDib();
        }

        private void InitializeDib()
        {
            // The comparison with true treats a null Member as false, so in that case no control
            // is created and DibControl stays null.
            if (Member?.DatalinkContext.IsNotNull() == true)
            {
                DibControl = new InputOutputPopupControl(Member, m_frameworkModalEventScope);
            }
        }

        #endregion
    }
}

using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews
{
    public class TabControlItem : NotifyPropertyChanged
    {
        #region Fields

        private string m_header;
        private object m_tabItemContent;

        #endregion

        #region Properties

        /// <summary>
        /// Header of TabItem
        /// </summary>
        public string Header
        {
            get { return m_header; }
            set { m_header = value; RaisePropertyChanged("Header"); }
        }

        /// <summary>
        /// Content of TabItem
        /// </summary>
        public object TabItemContent
        {
            get { return m_tabItemContent; }
            set { m_tabItemContent = value; RaisePropertyChanged("TabItemContent"); }
        }   

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a tab item with the given header and content
        /// </summary>
        public TabControlItem(string header, object content)
        {
            this.Header = header;
            // Content is set on the field, so no change notification is raised for it during
            // construction, unlike Header.
            this.m_tabItemContent = content;
        }

        #endregion
    }
}

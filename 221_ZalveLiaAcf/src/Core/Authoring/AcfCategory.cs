/*
 * Holds a fixed category description: the name, display name, description and help link are set
 * once through a constructor and only read afterwards. The change-notification and list events
 * accept handlers but drop them, and PostInitialize does nothing, as none of the stored values can
 * change after construction. SyncRoot is the one writable member and stays null until a caller
 * assigns it.
 */
using System.ComponentModel;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Defines the type that stores information about the category.
    /// </summary>
    public class AcfCategory : IAcfCategory, IAcfHelpLinkedPart
    {
        object _syncRoot;
        private readonly string _name;
        private readonly string _displayName;
        private readonly string _description;
        private readonly string _helpLink;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AcfCategory()
        {
            // Empty strings rather than null, so readers of a default category can use the
            // properties without null checks.
            _name = string.Empty;
            _displayName = string.Empty;
            _description = string.Empty;
            _helpLink = string.Empty;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AcfCategory(string name, string displayName, string description, string helpLink)
        {
            // Arguments are stored as passed, with no check, so a null given here comes back from
            // the matching property.
            _name = name;
            _displayName = displayName;
            _description = description;
            _helpLink = helpLink;
        }

        #region IAcfCategory implmentation
        /// <summary>
        /// Actual name of the category
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Name of the category to display to the end-user.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
        }

        /// <summary>
        /// Description of the category to display to the end-user.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
        }

        public string HelpLink
        {
            get
            {
                return _helpLink;
            }
        }

        public AcfHelpLinkFormat HelpLinkFormat
        {
            get
            {
                // Always Plain, whatever text HelpLink holds.
                return AcfHelpLinkFormat.Plain;
            }
        }
        #endregion

        #region IAcfSynchronizable implementation
        public object SyncRoot
        {
            get
            {
                return _syncRoot;
            }
            set
            {
                _syncRoot = value;
            }
        }
        #endregion

        #region IListSource Members
        public event ListChangedEventHandler ListChanged
        {
            // Handlers are neither stored nor removed, so subscribing has no effect and
            // ListChanged is never raised.
            add { }
            remove { }
        }
        #endregion

        #region IAcfPart implementation
        /// <summary>
        /// No setup is done: the category keeps no owner link and raises no events, so all
        /// arguments are ignored.
        /// </summary>
        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {
        }

        /// <summary>
        /// See <see cref="System.ComponentModel.INotifyPropertyChanging.PropertyChanging"/>
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            // Handlers are discarded as for ListChanged; with readonly fields there is no property
            // change to report.
            add { }
            remove { }
        }

        /// <summary>
        /// See <see cref="System.ComponentModel.INotifyPropertyChanged.PropertyChanged"/>
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }
        #endregion
    }
}

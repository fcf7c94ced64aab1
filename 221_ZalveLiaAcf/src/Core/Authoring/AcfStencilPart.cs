/*
 * Holds one stencil entry tied to a command: a command name and id fixed at construction, plus a
 * name, icon, active flag, language list and tooltip. Each public property locks SyncRoot and
 * delegates to a protected virtual Get or Set method, so subclasses can change storage or
 * validation without touching the locking. Every setter validates its input, then raises
 * PropertyChanging and PropertyChanged around the field assignment. The help link members return
 * fixed defaults, and the list-change event and PostInitialize do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Core.Authoring
{
    [Serializable]
    public class AcfStencilPart : AcfPart, IAcfStencilPart
    {
        #region Private fields

        private string _commandName;
        private int _commandID;
        private string _name;
        private bool _active;
        private Bitmap _icon;
        /// <summary>
        /// These delegate fields back the PropertyChanging and PropertyChanged events; handlers are
        /// combined and removed directly, without SyncRoot.
        /// </summary>
        private PropertyChangingEventHandler _propertyChanging;
        private PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Starts as an empty array, so Languages returns an empty array rather than null until a
        /// list is set.
        /// </summary>
        private AcfLanguageContainerKind[] _languages = new AcfLanguageContainerKind[0];
        /// <summary>
        /// Starts empty even though SetToolTipText rejects the empty string, so empty here only
        /// means no tooltip has been set.
        /// </summary>
        private string _toolTipText = string.Empty;

        #endregion Private fields

        #region Ctor

        /// <summary>
        /// Runs under SyncRoot. The command is checked and stored first, then Initialize sets the
        /// icon and name; because Initialize is virtual, an override runs before the derived
        /// class's own constructor body.
        /// </summary>
        public AcfStencilPart(string commandName, int commandID, string name, Bitmap icon)
        {
            lock (SyncRoot)
            {
                SetCommand(commandName, commandID);
                Initialize(name, icon);
            }
        }

        private void SetCommand(string commandName, int commandID)
        {
            var isSerializable = GetType().IsSerializable;
            
            if (String.IsNullOrEmpty(commandName))
                throw new ArgumentNullException("commandName");
            // The lower bound is the public static MinimumCommandID, 1 unless changed, so an id of
            // 0 or below throws.
            if (commandID < MinimumCommandID)
                throw new ArgumentOutOfRangeException("commandID");

            _commandName = commandName;
            _commandID = commandID;
        }

        private int GetCommandID()
        {
            return _commandID;
        }

        private string GetCommandName()
        {
            return _commandName;
        }

        /// <summary>
        /// The icon is set before the name, so a null icon throws before the name is checked.
        /// </summary>
        protected virtual void Initialize(string name, Bitmap icon)
        {
            SetIcon(icon);
            SetName(name);
        }

        protected virtual void SetName(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Null and empty names throw different exceptions: ArgumentNullException and
            // ArgumentException.
            if (value.Length == 0)
            {
                throw new ArgumentException("value");
            }

            // Both events are raised even when the new value equals the old one; there is no
            // equality check.
            RaisePropertyChanging("Name");
            _name = value;
            RaisePropertyChanged("Name");
        }

        protected virtual string GetName()
        {
            return _name;
        }

        protected virtual void SetActive(bool value)
        {
            // There is no validation or equality check, so each call raises both notifications,
            // even for the current value.
            RaisePropertyChanging("Active");
            _active = value;
            RaisePropertyChanged("Active");
        }

        protected virtual bool GetActive()
        {
            return _active;
        }

        protected virtual void SetIcon(Bitmap value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // A bitmap with zero width or height is rejected; an accepted bitmap is kept by
            // reference, not copied.
            if (value.Height <= 0 || value.Width <= 0)
            {
                throw new ArgumentException("value");
            }

            RaisePropertyChanging("Icon");
            _icon = value;
            RaisePropertyChanged("Icon");
        }

        protected virtual Bitmap GetIcon()
        {
            return _icon;
        }

        protected virtual void SetLanguages(AcfLanguageContainerKind[] value)
        {
            // Null is accepted and leaves the current list unchanged, though both notifications
            // still fire; an empty array throws.
            if (value != null && value.Length == 0)
            {
                throw new ArgumentNullException("value");
            }

            RaisePropertyChanging("Languages");
            if (value != null)
                _languages = value.ToArray();
            RaisePropertyChanged("Languages");
        }

        protected virtual AcfLanguageContainerKind[] GetLanguages()
        {
            if (_languages != null)
            {
                // Each call returns a fresh copy, so callers can change the result freely, at the
                // cost of a new array each time.
                return _languages.ToArray();
            }

            return null;
        }

        protected virtual void SetToolTipText(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (value.Length == 0)
            {
                throw new ArgumentException("value");
            }

            RaisePropertyChanging("ToolTipText");
            _toolTipText = value;
            RaisePropertyChanged("ToolTipText");
        }

        protected virtual string GetToolTipText()
        {
            return _toolTipText;
        }

        protected virtual void RaisePropertyChanging(string propertyName)
        {
            // Handlers run synchronously; when called from a property setter, they run while
            // SyncRoot is held.
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentException("propertyName");

            if (_propertyChanging != null)
                _propertyChanging(this, new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentException("propertyName");

            if (_propertyChanged != null)
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Protected methods

        #region IAcfStencilPart implementation

        public string Name
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetName();
                }
            }
            // Setters are protected internal: outside this assembly only subclasses can change
            // these values, and each change goes through the virtual Set method under the lock.
            protected internal set
            {
                lock (SyncRoot)
                {
                    SetName(value);
                }
            }
        }

        public Bitmap Icon
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetIcon();
                }
            }
            protected internal set
            {
                lock (SyncRoot)
                {
                    SetIcon(value);
                }
            }
        }

        public bool Active
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetActive();
                }
            }
            protected internal set
            {
                lock (SyncRoot)
                {
                    SetActive(value);
                }
            }
        }

        public AcfLanguageContainerKind[] Languages
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetLanguages();
                }
            }
            protected internal set
            {
                lock (SyncRoot)
                {
                    SetLanguages(value);
                }
            }
        }

        public string ToolTipText
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetToolTipText();
                }
            }
            protected internal set
            {
                lock (SyncRoot)
                {
                    SetToolTipText(value);
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                _propertyChanging += value;
            }
            remove
            {
                _propertyChanging -= value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }

        #endregion //IAcfStencilPart implementation

        #region IAcfCommandInfo implementation

        public string CommandName
        {
            get
            {
                // Read without the lock; the command fields are assigned only in the constructor.
                return GetCommandName();
            }
        }

        public int CommandID
        {
            get
            {
                return GetCommandID();
            }
        }

        #endregion //IAcfCommandInfo implementation

        #region IAcfHelpLinkedPart implementation

        /// <summary>
        /// Subclasses override these to supply help; by default the link is empty and its format is
        /// URL.
        /// </summary>
        public virtual string HelpLink
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual AcfHelpLinkFormat HelpLinkFormat
        {
            get
            {
                return AcfHelpLinkFormat.URL;
            }
        }

        #endregion //IAcfHelpLinkedPart implementation

        #region IAcfNotifyChange Members

        /// <summary>
        /// Handlers passed here are discarded, so ListChanged subscribers are never called.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Does nothing: a stencil part keeps no owner and does not hook the given handlers.
        /// </summary>
        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {
        }

        #endregion //IAcfNotifyChange Members

        #region public properties

        /// <summary>
        /// Public, static and writable: every constructor call reads it, so one assignment changes
        /// the rule for all parts built afterwards.
        /// </summary>
        public static int MinimumCommandID = 1;

        #endregion // public properties
    }
}

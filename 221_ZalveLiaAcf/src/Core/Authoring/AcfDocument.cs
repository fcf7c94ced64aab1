/*
 * Base for a document identified by a moniker string, where an empty moniker means closed.
 * Subclasses supply the storage work through LoadCore, SaveCore, CloseCore, IsDirtyCore and
 * IsValidMoniker. The public members wrap each of these in a lock on SyncRoot, reset the dirty
 * flag after a load or save, and raise DocumentSaving and DocumentSaved around a save. Service
 * lookups go to the provider given to the constructor.
 */
using System;
using System.Diagnostics;

using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary> Always-consistent state.
    /// Implementation of this class is thread safe.
    /// </summary>
    [DebuggerDisplay("{Moniker}")]
    public abstract class AcfDocument : AcfServiceProviderElement, IAcfDocument, IAcfNotifyDocumentChange
    {
        #region Private fields

        private IServiceProvider _sp;
        /// <summary>
        /// Empty from construction, so a new document reports IsClosed until a moniker is assigned
        /// through Moniker, Load(string) or Save(string).
        /// </summary>
        private string _moniker;

        #endregion Private fields

        #region Events

        private EventHandler<AcfDocumentSavingEventArgs> _documentSaving;
        private EventHandler<AcfDocumentSavedEventArgs> _documentSaved;

        #endregion Events

        #region Protected abstract methods

        protected abstract bool IsDirtyCore { get; set; }

        protected abstract void LoadCore(string moniker);

        protected abstract void SaveCore(string moniker);

        protected abstract void CloseCore();

        /// <summary>
        /// Called by the Moniker setter before any state changes; returning false makes the setter
        /// throw ArgumentException with a localized message.
        /// </summary>
        protected abstract bool IsValidMoniker(string moniker);

        #endregion Protected abstract methods

        #region Ctor

        protected AcfDocument(IServiceProvider sp)
        {
            if (sp == null)
            {
                throw new ArgumentNullException("sp");
            }

            _sp = sp;
            _moniker = string.Empty;
        }

        #endregion Ctor

        #region Protected methods

        /// <summary>
        /// A null service type returns null without reaching the provider; other types go straight
        /// to the constructor's provider.
        /// </summary>
        protected override object GetServiceCustomCore(Type serviceType)
        {
            if (serviceType == null)
            {
                return null;
            }

            if (_sp == null)
            {
                return null;
            }

            return _sp.GetService(serviceType);
        }

        private void ValidateMoniker(string moniker)
        {
            if (!IsValidMoniker(moniker))
            {
                var msg = string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    Globalization.Acf.InvalidDocumentMoniker,
                    moniker);
                throw new ArgumentException(msg, "moniker");
            }
        }
        #endregion Protected methods

        #region IAcfDocument Members

        public string Moniker
        {
            get
            {
                lock (SyncRoot)
                {
                    return _moniker;
                }
            }
            set
            {
                // Null and empty values are rejected before validation, so this setter cannot
                // close the document; only Close clears the moniker.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("Moniker");

                // IsValidMoniker is called outside the lock, before the current moniker is read.
                ValidateMoniker(value);

                lock (SyncRoot)
                {
                    // The comparison is ordinal and case-sensitive, so assigning the same text
                    // raises no notifications, while a change only in letter case does.
                    if (value.Equals(_moniker))
                        return;

                    NotifyPropertyChanging("Moniker");
                    _moniker = value;
                    NotifyPropertyChanged("Moniker");
                }
            }
        }

        public bool IsDirty
        {
            get
            {
                lock (SyncRoot)
                {
                    return IsDirtyCore;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    IsDirtyCore = value;
                }
            }
        }

        public void Load()
        {
            lock (SyncRoot)
            {
                // Reloading needs an open document; a closed one, with an empty moniker, throws
                // InvalidOperationException.
                if (string.IsNullOrEmpty(_moniker))
                {
                    throw new InvalidOperationException(Globalization.Acf.DocumentClosed);
                }

                LoadCore(_moniker);
                IsDirtyCore = false;
            }
        }

        public void Load(string moniker)
        {
            if (string.IsNullOrEmpty(moniker))
            {
                throw new ArgumentNullException("moniker");
            }

            // Assigning through the property validates the moniker and raises the change
            // notifications before anything is loaded; if LoadCore then throws, the new moniker
            // stays set and the dirty flag keeps its old value.
            Moniker = moniker;

            lock (SyncRoot)
            {
                LoadCore(moniker);
                IsDirtyCore = false;
                _moniker = moniker;
            }
        }

        public void Save()
        {
            lock (SyncRoot)
            {
                if (string.IsNullOrEmpty(_moniker))
                {
                    throw new InvalidOperationException(Globalization.Acf.DocumentClosed);
                }

                // Saving handlers run while SyncRoot is held and before SaveCore; if SaveCore
                // throws, the dirty flag is not cleared and DocumentSaved is not raised.
                if (_documentSaving != null)
                    _documentSaving(this, new AcfDocumentSavingEventArgs(_moniker));
                SaveCore(_moniker);
                IsDirtyCore = false;
                if (_documentSaved != null)
                    _documentSaved(this, new AcfDocumentSavedEventArgs());
            }
        }

        public void Save(string moniker)
        {
            if (string.IsNullOrEmpty(moniker))
            {
                throw new ArgumentNullException("moniker");
            }

            // The new moniker is committed and announced before the save, so a failing SaveCore
            // leaves it in place.
            Moniker = moniker;

            lock (SyncRoot)
            {
                if (_documentSaving != null)
                    _documentSaving(this, new AcfDocumentSavingEventArgs(moniker));
                SaveCore(moniker);
                IsDirtyCore = false;
                if (_documentSaved != null)
                    _documentSaved(this, new AcfDocumentSavedEventArgs());
            }
        }

        public bool IsClosed
        {
            get
            {
                lock (SyncRoot)
                {
                    return string.IsNullOrEmpty(_moniker);
                }
            }
        }

        public void Close()
        {
            lock (SyncRoot)
            {
                // CloseCore runs first; if it throws, the moniker is kept and IsClosed still
                // reports false.
                CloseCore();
                _moniker = String.Empty;
            }
        }

        /// <summary>
        /// Subscribing takes the same lock as Save, so another thread cannot add or remove handlers
        /// while a save is raising events.
        /// </summary>
        public event System.EventHandler<AcfDocumentSavingEventArgs> DocumentSaving
        {
            add
            {
                lock (SyncRoot)
                {
                    _documentSaving += value;
                }
            }
            remove
            {
                lock (SyncRoot)
                {
                    _documentSaving -= value;
                }
            }
        }

        public event System.EventHandler<AcfDocumentSavedEventArgs> DocumentSaved
        {
            add
            {
                lock (SyncRoot)
                {
                    _documentSaved += value;
                }
            }
            remove
            {
                lock (SyncRoot)
                {
                    _documentSaved -= value;
                }
            }
        }
        #endregion //IAcfDocument Members
    }
}

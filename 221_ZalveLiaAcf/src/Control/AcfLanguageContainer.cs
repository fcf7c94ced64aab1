/*
 * A program-language container is created with a kind and, optionally, a name. When no name is
 * given, the name becomes the kind's text on first read and is cached. The text buffer location is
 * also built lazily, through an overridable factory, on first access under SyncRoot.
 * UpdateReferences checks the symbols table, suspends query editing on the part returned by
 * GetFirstObjectSearchingUpHierarchy when there is one, runs the overridable core step and then
 * disposes the suspension.
 */
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using System;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Defines the base class for all objects that contain program languages like instruction
    /// list, structured text or function block diagram.
    /// </summary>
    public class AcfLanguageContainer : AcfServiceProviderElement, IAcfLanguageContainer
    {
        #region Private Members
        /// <summary>
        /// _kind is set only by the constructors. _name and _location stay null until first needed.
        /// </summary>
        private AcfLanguageContainerKind _kind;
        private IAcfTextBufferLocationPart _location;
        private String _name;
        #endregion

        #region Private Methods
        /// <summary>
        /// Not locked. Two threads reading a null name would both store the same kind text.
        /// </summary>
        protected virtual String GetName()
        {
            return _name ?? InitializeName();
        }

        private String InitializeName()
        {
            _name = _kind.ToString();
            return _name;
        }

        private void SetKind(AcfLanguageContainerKind kind)
        {
            _kind = kind;
        }

        private void SetName(String name)
        {
            // Null and empty names are both rejected with ArgumentNullException.
            if (String.IsNullOrEmpty(name)) throw new ArgumentNullException();
            _name = name;
        }

        public AcfLanguageContainer(AcfLanguageContainerKind kind, String name)
        {
            SetKind(kind);
            SetName(name);
        }

        /// <summary>
        /// Without a name, GetName later falls back to _kind.ToString().
        /// </summary>
        public AcfLanguageContainer(AcfLanguageContainerKind kind)
        {
            SetKind(kind);
        }

        protected virtual AcfLanguageContainerKind GetKind()
        {
            return _kind;
        }

        /// <summary>
        /// Override point for the location type; it is called once, the first time
        /// TextBufferLocation is read.
        /// </summary>
        protected virtual IAcfTextBufferLocationPart CreateTextBufferLocation()
        {
            return new AcfTextBufferLocationPart();
        }

        private IAcfTextBufferLocationPart InitializeTextBufferLocation()
        {
            _location = CreateTextBufferLocation();
            return _location;
        }

        private IAcfTextBufferLocationPart GetTextBufferLocation()
        {
            return _location ?? InitializeTextBufferLocation();
        }
        #endregion

        /// <summary>
        /// Kind and Name are explicit interface implementations, so they are reachable only through
        /// IAcfLanguageContainer.
        /// </summary>
        AcfLanguageContainerKind IAcfLanguageContainer.Kind
        {
            [ExcludeFromCodeCoverage]
            get { return GetKind(); }
        }

        String IAcfLanguageContainer.Name
        {
            [ExcludeFromCodeCoverage]
            get { return GetName(); }
        }

        #region Protected Methods

        [ExcludeFromCodeCoverage]
        protected virtual void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
        {
        }
        #endregion

        #region Public Methods

        public void UpdateReferences(IAcfSymbolicElementTable symbolsTable)
        {
            lock (SyncRoot)
            {
                if (symbolsTable == null) throw new ArgumentNullException("symbolsTable");

                // A missing ancestor is allowed; the core step then runs without suspension.
                IAcfSuspendableQueryEditPart parentQueryEdit =
                    this.GetFirstObjectSearchingUpHierarchy<IAcfSuspendableQueryEditPart>();
                IDisposable suspendScope = null;
                if (parentQueryEdit != null)
                {
                    // The returned scope keeps query editing suspended until it is disposed.
                    suspendScope = parentQueryEdit.SuspendQueryEdit(true);
                }

                UpdateReferencesCore(symbolsTable);

                // Disposal comes after UpdateReferencesCore returns and while SyncRoot is still
                // held.
                if (suspendScope != null)
                    suspendScope.Dispose();
            }
        }

        public IAcfTextBufferLocationPart TextBufferLocation
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetTextBufferLocation();
                }
            }
        }
        #endregion

        #region IAcfHelpLinkedPart Members

        public virtual string HelpLink
        {
            [ExcludeFromCodeCoverage]
            get { return null; }
        }

        /// <summary>
        /// Callers must not read this; the getter always throws NotSupportedException, while
        /// HelpLink returns null.
        /// </summary>
        public AcfHelpLinkFormat HelpLinkFormat
        {
            [ExcludeFromCodeCoverage]
            get { throw new NotSupportedException(); }
        }

        #endregion
    }
}

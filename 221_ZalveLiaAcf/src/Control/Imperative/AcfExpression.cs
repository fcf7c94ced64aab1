/*
 * Base for expression elements in the tree: it adds lazily built text location, rectangle and
 * broken-line parts, along with data type, value and language-container lookup. It also adds
 * validation, reference updates and XML output. Each lazy part first asks a virtual surrogate
 * hook, then falls back to a virtual factory, and keeps the result in a field until disposal. Most
 * public accessors take SyncRoot and delegate to virtual Core methods. Derived expressions
 * override those methods to supply values, types, errors and reference resolution.
 */
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;


namespace ZalveLia.Acf.Control.Imperative
{
    public class AcfExpression : AcfServiceProviderElement, IAcfExpression

    {
        // XML constants management
        public const string XmlElementNameExpression = "expression";

        // For thread-safety issue
        private static WindowsFormsSynchronizationContext sync;
        /// <summary>
        /// Only the first non-null assignment is kept; later assignments are ignored because the
        /// setter writes only while the field is still null.
        /// </summary>
        private static WindowsFormsSynchronizationContext Sync { get { return sync; } set { if (sync == null) sync = value; } }
        private IAcfTextBufferLocationPart _location;

        private IAcfRectangle _rectangle;
        private IAcfBrokenLine _line;

        /// <summary>
        /// Only parts whose Parent is this expression are disposed, so a surrogate rectangle or
        /// line owned by another element is just released. The location part is never disposed,
        /// only dropped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                //free manager resource.
                if (_rectangle != null && _rectangle.Parent == this)
                    _rectangle.Dispose();
                if (_line != null && _line.Parent == this)
                    _line.Dispose();
                //free unmanager resource and reset large fields to null.
                _rectangle = null;
                _location = null;
                _line = null;
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Hook for derived expressions to add validation results; the base adds nothing.
        /// </summary>
        protected virtual void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
        {
        }

        /// <summary>
        /// Entry point used by the nested validator and by parent expressions to gather errors
        /// under this element's lock.
        /// </summary>
        internal void FillWithErrors(ICollection<IAcfValidationResult> results)
        {
            lock (SyncRoot)
            {
                FillWithErrorsCore(results);
            }
        }

        /// <summary>
        /// Default value is null, which also makes the base GetDataTypeCore return null.
        /// </summary>
        protected virtual IAcfValue GetValueCore()
        {
            return null;
        }


        /// <summary>
        /// Walks up the Parent chain to the nearest IAcfLanguageContainer ancestor. It returns null
        /// when the chain ends without one. The element itself is never a candidate.
        /// </summary>
        private IAcfLanguageContainer GetLanguageContainer()
        {
            IAcfElement parent = Parent;
            while (parent != null && !(parent is IAcfLanguageContainer))
                parent = parent.Parent;
            return parent as IAcfLanguageContainer;
        }

        protected virtual IAcfTextBufferLocationPart CreateTextBufferLocation()
        {
            return new AcfTextBufferLocationPart();
        }

        protected virtual IAcfTextBufferLocationPart GetSurrogateTextBufferLocationCore()
        {
            return null;
        }

        /// <summary>
        /// The surrogate hook wins when it returns non-null. Unlike the rectangle and line, the
        /// location is not passed to PostInitializeChild.
        /// </summary>
        private IAcfTextBufferLocationPart InitializeTextBufferLocation()
        {
            _location = GetSurrogateTextBufferLocationCore();
            if (_location == null)
            {
                _location = CreateTextBufferLocation();
            }
            return _location;
        }

        /// <summary>
        /// Builds the location on first access and reuses it afterwards.
        /// </summary>
        private IAcfTextBufferLocationPart GetTextBufferLocation()
        {
            return _location ?? InitializeTextBufferLocation();
        }

        /// <summary>
        /// Default does nothing; derived classes resolve their references against the table here.
        /// </summary>
        protected virtual void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
        {
            return;
        }

        #region Class Overrides

        protected override IAcfValidator CreateValidatorCore()
        {
            return new AcfExpresionValidator();
        }

        /// <summary>
        /// For AcfExpression sources it collects errors through FillWithErrors. Any other element
        /// falls back to the base validator's behaviour.
        /// </summary>
        private class AcfExpresionValidator : AcfValidator
        {
            protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
            {
                var expression = source as AcfExpression;
                if (expression == null)
                {
                    base.ValidateSourceCore(source, results);
                    return;
                }

                expression.FillWithErrors(results);
            }
        }

        #endregion

        #region IAcfExpression Members

        /// <summary>
        /// Retrieves the datatype of the current element.
        /// </summary>
        public IAcfDataType DataType
        {
            get
            {
                lock (SyncRoot)
                    return GetDataTypeCore();
            }
        }

        /// <summary>
        /// Retrieves value of the current element.
        /// </summary>
        public IAcfValue Value
        {
            get
            {
                lock (SyncRoot)
                    return GetValueCore();
            }
        }

        /// <summary>
        /// Retrieves the language container for the current element.
        /// </summary>
        /// <returns>Container language management</returns>
        public IAcfLanguageContainer LanguageContainer
        {
            get
            {
                lock (SyncRoot)
                    return GetLanguageContainer();
            }
        }

        #endregion

        #region Execution Order

        private int executionOrder;

        /// <summary>
        /// Setting always raises PropertyChanged, even when the value is unchanged. No changing
        /// event is raised.
        /// </summary>
        public int ExecutionOrder
        {
            get { return executionOrder; }
            set
            {
                executionOrder = value;
                NotifyPropertyChanged("ExecutionOrder");
            }
        }

        #endregion Execution Order


        /// <summary>
        /// Updates all reference using the specified <see cref="IAcfSymbolicElementTable"/>.
        /// </summary>
        public void UpdateReferences(IAcfSymbolicElementTable symbolsTable)
        {
            lock (SyncRoot)
            {
                if (symbolsTable == null)
                    throw new ArgumentNullException("symbolsTable");

                IDisposable suspendQueryEditDisposable = null;
                // The nearest suspendable ancestor, if any, has query edit suspended for the
                // duration of the core update. The returned handle is disposed afterwards to
                // resume it.
                IAcfSuspendableQueryEditPart suspendableParentPart = Selectors.GetFirstObjectSearchingUpHierarchy<IAcfSuspendableQueryEditPart>(this);
                if (suspendableParentPart != null)
                {
                    // IDE-2011-00-243: We suspend query edit while updating
                    // references as this may alter the text buffer contents.
                    suspendQueryEditDisposable = suspendableParentPart.SuspendQueryEdit(true);
                }                
                UpdateReferencesCore(symbolsTable);

                if (suspendQueryEditDisposable != null)
                {
                    suspendQueryEditDisposable.Dispose();
                }
            }
        }

        #region IAcfPositionPart Members

        /// <summary>
        /// Retrieves the current part's source location range.
        /// </summary>
        /// <returns>The <see cref="IAcfTextBufferLocationPart"/> contained in the current part.</returns>
        /// <remarks>The result of this method can be null, if the current part is not part of a
        /// <see cref="IAcfTextBuffer"/> yet.
        ///</remarks>
        public IAcfTextBufferLocationPart TextBufferLocation
        {
            get { return GetTextBufferLocation(); }
        }

        #endregion

        /// <summary>
        /// Derives the type from the current value, for example a value whose DataType is a number
        /// type yields that type. No value gives a null type.
        /// </summary>
        protected virtual IAcfDataType GetDataTypeCore()
        {
            IAcfValue value = GetValueCore();
            if (value == null)
                return null;

            return value.DataType;
        }

        #region Position Management

        /// <summary>
        /// Point and Bounds return the same lazily created rectangle object.
        /// </summary>
        public IAcfPoint Point
        {
            get
            {
                lock (SyncRoot)
                    return GetRectangle();
            }
        }

        public IAcfRectangle Bounds
        {
            get
            {
                lock (SyncRoot)
                    return GetRectangle();
            }
        }

        protected virtual IAcfBrokenLine GetSurrogateBrokenLineCore()
        {
            return null;
        }

        protected virtual IAcfBrokenLine CreateBrokenLineCore()
        {
            return new AcfBrokenLine();
        }

        /// <summary>
        /// A surrogate line is used as is. Only a freshly created line goes through
        /// PostInitializeChild, which also decides whether Dispose treats it as owned.
        /// </summary>
        private IAcfBrokenLine InitializeBrokenLine()
        {
            _line = GetSurrogateBrokenLineCore();
            if (_line == null)
            {
                _line = CreateBrokenLineCore();
                PostInitializeChild(_line);
            }
            return _line;
        }

        private IAcfBrokenLine GetBrokenLine()
        {
            return _line ?? InitializeBrokenLine();
        }

        public IAcfBrokenLine BrokenLine
        {
            get
            {
                lock (SyncRoot)
                    return GetBrokenLine();
            }
        }

        protected virtual IAcfRectangle CreateRectangleCore()
        {
            return new AcfAbsoluteRectangle();
        }

        protected virtual IAcfRectangle GetSurrogateRectangleCore()
        {
            return null;
        }

        /// <summary>
        /// The factory may return null, so PostInitializeChild runs only for a real new rectangle.
        /// A null result leaves the field null, and the next access tries again.
        /// </summary>
        private IAcfRectangle InitializeRectangle()
        {
            _rectangle = GetSurrogateRectangleCore();
            if (_rectangle == null)
            {
                _rectangle = CreateRectangleCore();
                if (_rectangle != null)
                {
                    PostInitializeChild(_rectangle);
                }
            }
            return _rectangle;
        }

        private IAcfRectangle GetRectangle()
        {
            return _rectangle ?? InitializeRectangle();
        }

        [Obsolete]
        protected internal override void DeleteCascade()
        {
        }

        /// <summary>
        /// Adds the line's collections only if the line already exists, so enumeration never forces
        /// it to be built. Union drops any collection already returned by the base.
        /// </summary>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            if (_line == null)
                return base.GetCollectionsCore();
            return base.GetCollectionsCore().Union(_line.GetCollections());
        }

        #endregion

        #region IAcfXmlElementProvider Members

        /// <summary>
        /// Provides a serialized xml element for the current <see cref="AcfExpression"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="XElement"/>corresponding to the serialized form of the current <see cref="AcfExpression"/>.
        /// </returns>
        public virtual XElement GetXmlElement()
        {
            // Base serialization is an empty element named by XmlElementNameExpression; derived
            // expressions override this to add content.
            return new XElement(XmlElementNameExpression);
        }

        #endregion

        public AcfExpression():base(){}
    }
}

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Core.Authoring;
using System;
using System.Collections.Generic;
using System.Linq;
#region Injected Code ZalveLia
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ObviFen.Core.DistributedComponents;

#endregion

namespace ZalveLia.ObviFen.Control.Imperative
{
    /// <summary>
    /// A language container holding statement expressions. It lazily creates its statement
    /// collection and port factory as child parts.
    /// </summary>
    public class Isa5StatementLanguageContainer : Isa5LanguageContainer, IAcfStatementLanguageContainer
    {
        #region Statements

        private IAcfCollection<IAcfExpression> _statements;

        #endregion

        #region Injected Code ZalveLia
        private Isa5LanguageContainerPortFactory _languageContainerPortFactory;

        public Isa5StatementLanguageContainer(AcfLanguageContainerKind kind) : base(kind) { }

        #region Input-output prefix
        public string InputPrefix = "i";
        public string OutputPrefix = "o";
        #endregion

        #endregion
        #region Disposable

        /// <summary>
        /// Owned parts are disposed only when disposing is true. The references are cleared in both
        /// cases, and the base class runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Isa5Element.DisposePart(_statements);
                #region Injected Code ZalveLia
                Isa5Element.DisposePart(_languageContainerPortFactory);
                
                #endregion
            }

            _statements = null;
            #region Injected Code ZalveLia
            _languageContainerPortFactory = null;
            #endregion
            base.Dispose(disposing);
        }

        #endregion

        #region Generation

        /// <summary>
        /// The base class has no generator, so a request for IIsa5SourceCodeGenerator returns null
        /// unless a subclass overrides this.
        /// </summary>
        protected virtual IIsa5SourceCodeGenerator GetStfGenerator()
        {
            return null;
        }

        #endregion

        #region IServiceProvider Members

        protected override object GetServiceCustomCore(Type serviceType)
        {
            #region Injected Code ZalveLia
            if (serviceType == typeof(IAcfPortFactory))
            {
                return _languageContainerPortFactory ?? InitializePortFactory();
            }
            #endregion
            if (serviceType == typeof(IIsa5SourceCodeGenerator))
            {
                return GetStfGenerator();
            }
            return base.GetServiceCustomCore(serviceType);
        }

        #endregion

        #region Validation

        protected override IAcfValidator CreateValidatorCore()
        {
            return new Isa5StatementLanguageContainerValidator();
        }

        #endregion

        #region Elements
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            // Union removes duplicates by equality, so a collection that is also returned by the
            // base appears only once.
            return base.GetCollectionsCore().Union(GetInnerCollections());
        }

        private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            yield return GetStatementsCore();
            // This builds a fresh snapshot each time, so changes to it do not reach the
            // statements.
            yield return GetSymbolicStatements();
        }
        #endregion

        #region Symbolics references

        protected virtual IAcfCollection<IAcfExpression> CreateStatements()
        {
            return new Isa5StatementCollection();
        }

        protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
        {
            foreach (var statement in GetStatementsCore())
            {
                statement.UpdateReferences(symbolsTable);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the statements of the statement language container.
        /// </summary>
        public IAcfCollection<IAcfExpression> Statements
        {
            get
            {
                // Only the public getter takes the lock. Internal callers use GetStatementsCore
                // without it.
                lock (base.SyncRoot)
                {
                    return GetStatementsCore();
                }
            }
        }

        protected virtual IAcfCollection<IAcfExpression> GetStatementsCore()
        {
            return _statements ?? InitializeStatements();
        }

        private IAcfCollection<IAcfSymbolicElement> GetSymbolicStatements()
        {
            return new AcfCollection<IAcfSymbolicElement>(Statements.Where(expression => expression is IAcfSymbolicElement).Select(expression => (IAcfSymbolicElement)expression));
        }
        #endregion

        #region Create

        private IAcfCollection<IAcfExpression> InitializeStatements()
        {
            _statements = CreateStatements();
            // The collection is registered as a child before it is exposed, so it is parented to
            // this container.
            this.PostInitializeChild(_statements);

            return _statements;
        }
        #region Injected Code ZalveLia

        private Isa5LanguageContainerPortFactory InitializePortFactory()
        {
            _languageContainerPortFactory = new Isa5LanguageContainerPortFactory();
            this.PostInitializeChild(_languageContainerPortFactory);

            return _languageContainerPortFactory;
        }
        #endregion
        #endregion

        #region Execution order

        /// <summary>
        /// Gets the execution order of statements.
        /// </summary>
        public virtual void GetExecutionOrder()
        {
        }

        /// <summary>
        /// Gets a value indicating whether the manual execution order is supported.
        /// </summary>
        /// <value>
        /// If true, the manual execution order is supported.
        /// If false, the manual execution order is not supported.
        /// </value>
        public virtual bool IsManualExecutionOrderSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the manual execution order is used.
        /// </summary>
        /// <value>
        /// If true, the manual execution order is being used.
        /// If false, the automatic execution order is being used.
        /// </value>
        public virtual bool IsManualExecutionOrder
        {
            get
            {
                return false;
            }
            set
            {
                // By default, do nothing, subclasses can override to provide actual functionality.
            }
        }

        #endregion

        #region Peek behavior

        /// <summary>
        /// Locates the statements that are at a specific location in the source code in line-column format.
        /// </summary>
        /// <param name="line">Line index (zero-based).</param>
        /// <param name="column">Column index (zero-based).</param>
        /// <returns>
        /// Statements that are present at a specific location in the source code;
        /// otherwise, an empty collection.
        /// </returns>
        public virtual IEnumerable<IAcfExpression> LocateLineColumn(int line, int column)
        {
            return Enumerable.Empty<IAcfExpression>();
        }
        #endregion

        #region Revisions
        /// <summary>
        /// Determines whether the specified object is equal to the underlying element.
        /// </summary>
        /// <param name="obj">The object to compare to this element.</param>
        /// <returns>
        /// If true, the specified object is equal to the underlying element.
        /// If false, the specified object is not equal to the underlying element.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null check is placed after the reference check, so that base.Equals never receives
            // null.
            if (ReferenceEquals(obj, this))
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }
            
            return base.Equals(obj);
        }
        #endregion
    }
}

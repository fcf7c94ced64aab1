using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// Represents a language container whose elements are statements.
    /// </summary>
	public class AcfStatementLanguageContainer : AcfLanguageContainer, IAcfStatementLanguageContainer
	{
		/// <summary>
		/// Created on first use by GetStatementsCore and never reset afterwards, so every caller
		/// sees the same collection instance once it exists.
		/// </summary>
		private IAcfCollection<IAcfExpression> _statements;

		/// <summary>
		/// Represents the class constructor.
		/// </summary>
		/// <param name="kind">Indicates the kind of language container.</param>
		public AcfStatementLanguageContainer( AcfLanguageContainerKind kind ) : base( kind ) { }

		/// <summary>
		/// Gets the collections created by the <see cref="AcfStatementLanguageContainer"/> type.
		/// </summary>
		/// <returns>A list of collections created by the type.</returns>
		IEnumerable<IAcfCollection> GetStatementLanguageContainerCollections()
		{
			//Return the base collection.
			yield return GetStatementsCore();

			//Returns the symbolic expressions.
			yield return GetSymbolicStatements();
		}

		/// <summary>
		/// Gets the collections supported by the element.
		/// </summary>
		/// <returns>An <see cref="IEnumerable{T}"/> that contains collections.</returns>
		protected override IEnumerable<IAcfCollection> GetCollectionsCore()
		{
			//Return the collections.
			return base.GetCollectionsCore().Union( GetStatementLanguageContainerCollections() );
		}

		/// <summary>
		/// Gets the symbolic statements.
		/// </summary>
		/// <returns>An <see cref="IAcfCollection"/> that contains the symbolic statements.</returns>
		private IAcfCollection<IAcfSymbolicElement> GetSymbolicStatements()
		{
			//Filters the statements to get the symbols.
			IEnumerable<IAcfSymbolicElement> symbols = from IAcfExpression expression in Statements
													   where expression is IAcfSymbolicElement
													   select expression as IAcfSymbolicElement;

			//Return the symbols.
			return new AcfCollection<IAcfSymbolicElement>( symbols );
		}

		/// <summary>
		/// Creates the validator.
		/// </summary>
		/// <returns>The validator.</returns>
		protected override IAcfValidator CreateValidatorCore()
		{
            //Create the expression container validator.
			return new AcfExpressionContainerValidator();
		}

        /// <summary>
        /// Updates references in language container.
        /// </summary>
        /// <param name="symbolsTable">The symbols table.</param>
        protected override void UpdateReferencesCore( IAcfSymbolicElementTable symbolsTable )
        {
			//Iterates statements.
			foreach( IAcfExpression statement in GetStatementsCore() )
			{
				//Updates reference in the statement.
				statement.UpdateReferences( symbolsTable );
			}
        }

		/// <summary>
		/// Represents the validator of the expression container.
		/// </summary>
		class AcfExpressionContainerValidator : AcfValidator
		{
			/// <summary>
			/// Validates the expressions.
			/// </summary>
			/// <param name="expressions">The expressions</param>
			/// <param name="results">The results.</param>
			private void ValidateExpressions( IList<IAcfExpression> expressions, ICollection<IAcfValidationResult> results )
			{
				//Iterates expressions.
				foreach( IAcfExpression expression in expressions )
				{
					//Validate the expression.
					expression.Validator.Validate( expression, results );
				}
			}

			/// <summary>
			/// Validates the source.
			/// </summary>
			/// <param name="source">The source.</param>
			/// <param name="results">The results.</param>
			protected override void ValidateSourceCore( IAcfElement source, ICollection<IAcfValidationResult> results )
			{
				//Checks if the source is a collection provider.
				IAcfExpressionCollectionProvider collectionProvider = source as IAcfExpressionCollectionProvider;

				//Assert that the source is a collection provider.
				if( collectionProvider != null )
				{
					//Validate expressions.
					ValidateExpressions( collectionProvider.Statements, results );
					// A provider's Statements take precedence; the list branch below is only tried
					// when the source is not a provider, so nothing is validated twice.
					return;
				}

				//Checks if the source is an expression list.
				IList<IAcfExpression> expressions = source as IList<IAcfExpression>;

				//Assert that the source is an expression list.
				if( expressions != null )
				{
					//Validate expressions.
					ValidateExpressions( expressions, results );
				}
			}
		}

        /// <summary>
        /// Creates the statements.
        /// </summary>
        /// <returns>The statements.</returns>
        protected virtual IAcfCollection<IAcfExpression> CreateStatements()
        {
            // Overridable so derived containers can supply a different statement collection; it is
            // called at most once per instance, from InitializeStatements.
            return new AcfStatementCollection();
        }

        /// <summary>
        /// Initialize the statements.
        /// </summary>
        /// <returns>The statements.</returns>
        IAcfCollection<IAcfExpression> InitializeStatements()
        {
            //Create the statements.
            _statements = CreateStatements();

            //Post initialize the child.
            PostInitializeChild(_statements);

            // The field is assigned before PostInitializeChild runs, so a re-entrant call to
            // GetStatementsCore during post-initialization gets this instance instead of building
            // a second one.
            return _statements;
        }

		/// <summary>
		/// Gets the statements collection core.
		/// </summary>
		/// <returns>A collection of expression.</returns>
        protected virtual IAcfCollection<IAcfExpression> GetStatementsCore()
        {
            // The null check and the assignment are not atomic; concurrent first callers must go
            // through Statements, which holds SyncRoot, or two collections could be created and
            // one lost.
            return _statements ?? InitializeStatements();
        }

		/// <summary>
		/// Gets the statements collection.
		/// </summary>
		/// <returns>A collection of expression.</returns>
		public IAcfCollection<IAcfExpression> Statements
		{
			get
			{
				// Locking makes the lazy creation in GetStatementsCore happen once even under
				// concurrent first access; the returned collection itself is used outside the
				// lock.
				lock( SyncRoot )
				{
					return GetStatementsCore();
				}
			}
		}

		/// <summary>
		/// Locates expressions based on the line and the column given.
		/// </summary>
		/// <param name="line">The line.</param>
		/// <param name="column">The column.</param>
		/// <returns>A list of <see cref="IAcfExpression"/> elements that match the line and column.</returns>
        public virtual IEnumerable<IAcfExpression> LocateLineColumn(int line, int column)
        {
            //Return empty expressions.
            return Enumerable.Empty<IAcfExpression>();
        }

		/// <summary>
		/// Gets the ladder diagram execution order.
		/// </summary>
		public virtual void GetExecutionOrder()
		{
			//No implementation in Imperative.
		}

		/// <summary>
		/// Gets if the language container support manual execution order.
		/// </summary>
		public virtual bool IsManualExecutionOrderSupported
		{
			// Returning false means the setter of IsManualExecutionOrder has no effect here;
			// derived types that support manual order must override both members together.
			get { return false; }
		}

		/// <summary>
		/// Gets or sets if the manual execution order is enabled.
		/// </summary>
		public virtual bool IsManualExecutionOrder
		{
			// Always false regardless of what was assigned, because the setter stores nothing.
			get { return false; }
			set
			{ 
				//No implementation.
			}
		}
	}
}

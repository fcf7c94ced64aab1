using ZalveLia.Acf.Core.Authoring;
 using System;
 using System.Collections.Generic;
using System.Linq;
 
 namespace ZalveLia.Acf.Control.Imperative.Ld
 {
 	/// <summary>
 	/// Represents the ladder diagram sub branch.
 	/// </summary>
 	public class AcfSubBranch : AcfConditional, IAcfSubBranch
 	{
		/// <summary>
		/// Lazily created by GetStatements and disposed only if it was ever created.
		/// </summary>
		IAcfCollection<IAcfExpression> _statements;

		/// <summary>
		/// Represents the class constructor.
		/// </summary>
		public AcfSubBranch() { }

		/// <summary>
		/// Gets the collection created by the <see cref="AcfSubBranch"/> type.
		/// </summary>
		/// <returns>A list of collections created by the type.</returns>
		private IEnumerable<IAcfCollection> GetSubBranchCollections()
		{
			//Return the statement collection.
			yield return GetStatements();
		}

		/// <summary>
		/// Creates the statements.
		/// </summary>
		/// <returns>The statements.</returns>
		protected virtual IAcfCollection<IAcfExpression> CreateStatements()
        {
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
			PostInitializeChild( _statements );

			// The field is set before PostInitializeChild so re-entrant access during
			// post-initialization reuses this collection.
			return _statements;
		}

		/// <summary>
		/// Gets the statements collection.
		/// </summary>
		/// <returns>A collection of expression.</returns>
		IAcfCollection<IAcfExpression> GetStatements()
		{
			// Not atomic by itself; external access goes through Statements under SyncRoot so only
			// one collection is created.
			return _statements ?? InitializeStatements();
		}

		/// <summary>
		/// When overridden by node class, disposes managed and unmanaged resources.
		/// </summary>
		/// <param name="disposing">Indicates if <see cref="AcfSubBranch"/> must dispose managed ressources.</param>
		protected override void Dispose( bool disposing )
		{
			//Checks if the method is called from the AcfSubBranch.Dispose() method to dispose managed ressources.
			if( disposing )
			{
				//Checks if the statements is disposable.
				if( _statements is IDisposable )
				{
					//Dispose statements.
					( (IDisposable)_statements ).Dispose();
				}
			}

			//Call base Dispose method to dispose the class ressources.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Gets the collections supported by the element.
		/// </summary>
		/// <returns>An <see cref="IEnumerable{T}"/> that contains collections.</returns>
		protected override IEnumerable<IAcfCollection> GetCollectionsCore()
		{
			//Return the collections.
			return base.GetCollectionsCore().Union( GetSubBranchCollections() );
		}

		/// <summary>
		/// Performs a validation in order to fill the collection of validation results.
		/// </summary>
		/// <param name="results">The validation results.</param>
		protected override void FillWithErrorsCore( ICollection<IAcfValidationResult> results )
		{
			//Call base.
			base.FillWithErrorsCore( results );

			//Iterates statements.
			foreach( IAcfExpression statement in GetStatements() )
			{
				//Validate the statement.
				if( statement.Validator != null )
					statement.Validator.Validate( statement, results );
			}
		}

		/// <summary>
		/// Updates references in expression.
		/// </summary>
		/// <param name="symbolsTable">The symbols table.</param>
		protected override void UpdateReferencesCore( IAcfSymbolicElementTable symbolsTable )
		{
			//Call base method.
			base.UpdateReferencesCore( symbolsTable );

			//Iterates statements.
			foreach( IAcfExpression statement in GetStatements() )
			{
				//Updates references in the statement.
				statement.UpdateReferences( symbolsTable );
			}
		}

        /// <summary>
        /// Gets the sub branch language container collection.
        /// </summary>
        /// <returns>A collection of expression.</returns>
        public IAcfCollection<IAcfExpression> Statements
        {
            get
            {
				// The lock guards only the lazy creation; the returned collection is used outside
				// it.
				lock( SyncRoot )
				{
					return GetStatements();
				}
            }
        }

		#region IAcfLd Members

		/// <summary>
		/// Gets or sets the main line of ladder diagram sub branch demand the condition to the <see cref="AcfConditional"/> type.
		/// </summary>
		public IAcfExpression EN
		{
			// A sub-branch's enable input is its Condition, the same mapping used by AcfBranch.
			get { return Condition; }
			set { Condition = value; }
		}

		/// <summary>
		/// Gets the output of the ladder diagram sub branch.
		/// </summary>
		public IAcfExpression ENO
		{
			// The sub-branch itself is the output so following elements attach to it as a whole.
			get { return this; }
		}

		#endregion
    }
 }

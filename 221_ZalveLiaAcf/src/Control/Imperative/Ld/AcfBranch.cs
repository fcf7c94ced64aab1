using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.Acf.Control.Imperative.Ld
{
	/// <summary>
	/// Represents the branch.
	/// </summary>
	public class AcfBranch : AcfConditional, IAcfBranch
	{
		/// <summary>
		/// Stays null until GetSubBranches first runs; Dispose only disposes it if it was created.
		/// </summary>
		private IAcfCollection<IAcfSubBranch> _subBranches;

		/// <summary>
		/// Represents the class constructor.
		/// </summary>
		public AcfBranch() { }

		/// <summary>
		/// Gets the collection created by the <see cref="AcfBranch"/> type.
		/// </summary>
		/// <returns>A list of collections created by the type.</returns>
		private IEnumerable<IAcfCollection> GetBranchCollections()
		{
			//Return the sub branch collection.
			yield return GetSubBranches();
		}

		/// <summary>
		/// Creates the sub branches.
		/// </summary>
		/// <returns></returns>
		protected virtual IAcfCollection<IAcfSubBranch> CreateSubBranchesCore()
		{
            //Return the sub-branches.
			return new AcfCollection<IAcfSubBranch>( AcfControlFeatures.AddBranch, AcfControlFeatures.RemoveBranch );
		}

		/// <summary>
		/// Initialize the sub branches.
		/// </summary>
		/// <returns>The sub branches.</returns>
		IAcfCollection<IAcfSubBranch> InitializeSubBranches()
		{
			//Create the sub branches.
			_subBranches = CreateSubBranchesCore();

			//Post initialize the child.
			PostInitializeChild( _subBranches );

			// Assigned before PostInitializeChild so re-entrant access during post-initialization
			// reuses this instance.
			return _subBranches;
		}

		/// <summary>
		/// Gets the sub branches collection core.
		/// </summary>
		/// <returns>A collection of sub branch.</returns>
		IAcfCollection<IAcfSubBranch> GetSubBranches()
		{
			// Not atomic on its own; callers outside the class should use SubBranches, which holds
			// SyncRoot, so only one collection is created.
			return _subBranches ?? InitializeSubBranches();
		}

		/// <summary>
		/// When overridden by node class, disposes managed and unmanaged resources.
		/// </summary>
		/// <param name="disposing">Indicates if <see cref="AcfBranch"/> must dispose managed ressources.</param>
		protected override void Dispose( bool disposing )
		{
			//Checks if the method is called from the AcfBranch.Dispose() method to dispose managed ressources.
			if( disposing )
			{
				//Checks if the sub branch is disposable.
				if( _subBranches is IDisposable )
				{
					//Dispose sub branches.
					( (IDisposable)_subBranches ).Dispose();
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
			return base.GetCollectionsCore().Union( GetBranchCollections() );
		}

		/// <summary>
		/// Performs a validation in order to fill the collection of validation results.
		/// </summary>
		/// <param name="results">The validation results.</param>
		protected override void FillWithErrorsCore( ICollection<IAcfValidationResult> results )
		{
			//Iterates sub branch.
			foreach( IAcfExpression subBranch in GetSubBranches() )
			{
				//Validate the sub branch.
				subBranch.Validator.Validate( subBranch, results );
			}

			//Call base validation.
			base.FillWithErrorsCore( results );
		}

		/// <summary>
		/// Updates references in expression.
		/// </summary>
		/// <param name="symbolsTable">The symbols table.</param>
		protected override void UpdateReferencesCore( IAcfSymbolicElementTable symbolsTable )
		{
			//Call base method.
			base.UpdateReferencesCore( symbolsTable );

			//Iterates sub branch.
			foreach( IAcfSubBranch subBranch in GetSubBranches() )
			{
				//Updates references in the sub branch.
				subBranch.UpdateReferences( symbolsTable );
			}
		}

        /// <summary>
        /// Gets the node sub branch collection.
        /// </summary>
        /// <returns>A collection of sub branch.</returns>
        public IAcfCollection<IAcfSubBranch> SubBranches
        {
            get
            {
				// Serializes the lazy creation of the sub-branch collection; the collection is
				// returned and used outside the lock.
				lock( SyncRoot )
				{
					return GetSubBranches();
				}
            }
        }

		#region IAcfLd Members

		/// <summary>
		/// Gets or sets the main line of <see cref="AcfBranch"/> demand the condition to the <see cref="AcfConditional"/> type.
		/// </summary>
		public IAcfExpression EN
		{
			// A branch's enable input is stored as its Condition, so setting EN replaces the
			// condition and goes through the base setter's rules.
			get { return Condition; }
			set { Condition = value; }
		}

		/// <summary>
		/// Gets the output of the <see cref="AcfBranch"/>.
		/// </summary>
		public IAcfExpression ENO
		{
			// The branch itself is its output, so downstream elements connect to the whole branch
			// rather than to a child expression.
			get { return this; }
		}

		#endregion
	}
}

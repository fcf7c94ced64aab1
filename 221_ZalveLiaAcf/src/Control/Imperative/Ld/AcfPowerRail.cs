 using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZalveLia.Acf.Core.Authoring;
 
 namespace ZalveLia.Acf.Control.Imperative.Ld
 {
 	/// <summary>
 	/// Represents an abstract ladder diagram power rail.
 	/// </summary>
	public abstract class AcfPowerRail : AcfPowerFlowStatement, IAcfPowerRail
	{
		/// <summary>
		/// One shared read-only empty list is returned whenever the rail is not inside a statement
		/// container, so that case allocates nothing and callers cannot add to it.
		/// </summary>
		static readonly IList<IAcfRung> _emptyRungs = new ReadOnlyCollection<IAcfRung>( new List<IAcfRung>() );

		/// <summary>
		/// Represents the class constructor.
		/// </summary>
		public AcfPowerRail() { }

		/// <summary>
		/// Enumerates rungs in statements supplied.
		/// </summary>
		/// <param name="languageContainer">The language container to enumerate.</param>
		/// <returns>An enumeration of <see cref="IAcfRung"/> element contained in the statement language container.</returns>
		IEnumerable<IAcfRung> EnumLanguageContainerRungs( IAcfStatementLanguageContainer languageContainer )
		{
			//Iterates the statements.
			foreach( IAcfExpression statement in languageContainer.Statements )
			{
				//Check if the statement is a rung.
				IAcfRung rung = statement as IAcfRung;

				//Ignore this statement when not a rung.
				if( rung == null )
				{
					// Non-rung statements such as the rails themselves are skipped, so the result
					// holds only rungs in statement order.
					continue;
				}

				//Return the rung.
				yield return rung;
			}
		}
		
		/// <summary>
		/// Gets the rungs connected on power rail core
		/// </summary>
		/// <returns>An <see cref="IList{T}"/> of <see cref="IAcfRung"/> connected on power rail.</returns>
		IList<IAcfRung> GetConnectedRungsCore()
		{
			//Gets the statement container where is the power rail.
			IAcfStatementLanguageContainer statementContainer = LanguageContainer as IAcfStatementLanguageContainer;

			//Checks if a statement container exists.
			if( statementContainer == null )
			{
				//Returns an empty collection of rung.
				return _emptyRungs;
			}

			//Builds a temporary list of rungs.
			List<IAcfRung> rungs = new List<IAcfRung>( EnumLanguageContainerRungs( statementContainer ) );

            //Returns the new readonly collection of rung.
            return new ReadOnlyCollection<IAcfRung>(rungs);
		}

		/// <summary>
		/// Gets the rungs connected on power rail.
		/// </summary>
		/// <returns>An <see cref="IList{T}"/> of <see cref="IAcfRung"/> connected on power rail.</returns>
		public IList<IAcfRung> GetConnectedRungs()
		{
			lock( SyncRoot )
			{
				// The snapshot is taken under the rail's lock only; the container's statements are
				// read through its own Statements property, and later changes to them do not
				// affect the returned list.
				return GetConnectedRungsCore();
			}
		}

		/// <summary>
		/// Performs a validation in order to fill the validation results.
		/// </summary>
		/// <param name="results">The validation results.</param>
		protected override void FillWithErrorsCore( ICollection<IAcfValidationResult> results )
		{
		}
	}
}

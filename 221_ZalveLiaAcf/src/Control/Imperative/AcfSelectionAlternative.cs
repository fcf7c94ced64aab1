/*
 * Holds the statements of one branch of a selection statement, which itself yields no value. The
 * Statements property reads under the SyncRoot lock and builds the collection lazily on first use:
 * the overridable CreateStatements makes it and PostInitializeChild registers it.
 * GetCollectionsCore then reports it together with the base class collections.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Represents an alternative of a selection statement.
	/// </summary>
	public class AcfSelectionAlternative :
		AcfExpression,
		IAcfSelectionAlternative
	{
		IAcfCollection<IAcfExpression> _statements = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="AcfSelectionAlternative"/>
		/// class with default componenents.
		/// </summary>
		public AcfSelectionAlternative()
		{
		}

		protected override IAcfValue GetValueCore()
		{
			return AcfValue.NoValue;
		}

		protected virtual IAcfCollection<IAcfExpression> CreateStatements()
		{
			// Passes EditLanguageContainer as both feature arguments of the collection.
			return new AcfCollection<IAcfExpression>(AcfControlFeatures.EditLanguageContainer, AcfControlFeatures.EditLanguageContainer);
		}

		protected virtual IAcfCollection<IAcfExpression> InitializeStatements()
		{
			_statements = CreateStatements();
			PostInitializeChild(_statements);

			return this._statements;
		}

		IAcfCollection<IAcfExpression> GetStatements()
		{
			return _statements ?? InitializeStatements();
		}

		IEnumerable<IAcfCollection> GetAlternativeCollections()
		{
			yield return GetStatements();
		}

		protected override IEnumerable<IAcfCollection> GetCollectionsCore()
		{
			// Union drops duplicates, so the statements collection appears only once even if the
			// base collections already contain it.
			return base.GetCollectionsCore().Union(GetAlternativeCollections());
		}

		public IAcfCollection<IAcfExpression> Statements
		{
			get
			{
				lock (this.SyncRoot)
					return GetStatements();
			}
		}
	}
}

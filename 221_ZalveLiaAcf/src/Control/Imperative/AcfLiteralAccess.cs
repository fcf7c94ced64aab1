using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Globalization;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Represents an element access to an enumeration element or a literal string.
	/// </summary>
	public class AcfLiteralAccess :
		AcfElementAccess,
		IAcfLiteralAccess
	{
		/// <summary>
		/// The reference text is passed to UpdateValue so derived types can resolve it to a value
		/// after the base has bound its references.
		/// </summary>
		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
		{
			base.UpdateReferencesCore(symbolsTable);

			UpdateValue(symbolsTable, Reference);
		}

		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			base.FillWithErrorsCore(results);

			ValidateValue(results);
		}

		/// <summary>
		/// Does nothing here; override to resolve the literal from the symbol table.
		/// </summary>
		protected virtual void UpdateValue(IAcfSymbolicElementTable symbolsTable, string valueText)
		{
		}

		/// <summary>
		/// A null value after resolution means the reference text matched nothing, and it is
		/// reported as an unknown value.
		/// </summary>
		void ValidateValue(ICollection<IAcfValidationResult> results)
		{
			// Check presence of value
			if (this.Value == null)
				// No value, reference is bad
				results.Add(new AcfValidationResult(this, ZalveLia.Acf.Globalization.Imperative.UnknownValue, false));
		}
	}
}

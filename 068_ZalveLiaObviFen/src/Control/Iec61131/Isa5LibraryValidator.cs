using ZalveLia.Acf.Control;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Utilities;
using System.Collections.Generic;

namespace ZalveLia.ObviFen.Control.Iec61131 {
	#region class Isa5LibraryValidator
	/// <summary>
	/// Represents the validator used in ZalveLia specifically for the control library representation.
	/// </summary>
	/// <seealso cref="ZalveLia.ObviFen.Control.Iec61131.Isa5LibraryValidator" />
	public class Isa5LibraryValidator : Isa5SymbolicElementValidator {
		/// <summary>
		/// Skips the restrictions related to duplicated names; library names are not checked for duplicates.
		/// </summary>
		/// <param name="sourceName">The specified name to be validated.</param>
		/// <param name="source">The component that owns the property with the specified name.</param>
		/// <param name="context">The context for which the name is to be validated.
		/// </param>
		/// <param name="results">The results. Any problems found are added to this collection.
		/// </param>
		protected override void ValidateDuplicatedName(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results) {
		}
	}
	#endregion class Isa5LibraryValidator
} // namespace ZalveLia.ObviFen.Control.Iec61131

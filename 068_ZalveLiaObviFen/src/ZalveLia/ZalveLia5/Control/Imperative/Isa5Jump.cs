using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;
using System.Collections.Generic;
using System.Linq;
namespace ZalveLia.ObviFen.Control.Imperative
{
	/// <summary>
	/// Represents an ZalveLia 5 jump.
	/// </summary>
	public class Isa5Jump : AcfJump
	{
		/// <summary>
		/// Constructs a part instance for creation propose.
		/// </summary>
		public Isa5Jump()
			: base()
		{
		}

		/// <summary>
		/// Returns a newly constructed persist id for this part.
		/// </summary>
		/// <returns>An instance of Isa 5 expression persist id.</returns>
		protected override AcfPersistId CreateIdCore()
		{
			return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
		}

		/// <summary>
		/// Updates the label with the specified name in <see cref="ZalveLia.Acf.Control.Imperative.AcfJump.Label"/>.
		/// </summary>
		/// <param name="symbolsTable">
		/// The symbols tables that serves of basis to update the related label.</param>
		/// <param name="labelName">The named of the label to update.</param>
		/// <remarks>All Isa5 jump uses label which do not support variables.</remarks>
		protected override void UpdateLabel(IAcfSymbolicElementTable symbolsTable, string labelName)
		{
			// Labels are looked up only in the first statement container found among the thread
			// elements; without one, Label is left unchanged.
			IAcfStatementLanguageContainer languageContainer = GetThreadElements<IAcfStatementLanguageContainer>().FirstOrDefault();
			if (languageContainer == null) return;
			// Only statements that are labels are searched, so a jump can never bind to a variable
			// of the same name.
			IEnumerable<IAcfLabel> labels = languageContainer.Statements.OfType<IAcfLabel>();
			// Names are compared exactly and case-sensitively, and the first match wins; when
			// nothing matches, Label becomes null.
			Label = labels.FirstOrDefault(label => label.Name == labelName);
		}
	}
}

/*
 * Holds the sequence-control check IsValidCurrentSequenceQualifier, which reruns the link pairing
 * rule on every link attached to a control. ValidateSourceCore adds nothing beyond the base
 * checks.
 */
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	public class Isa5SfcSequenceControlValidator : Isa5Validator
	{
		#region Singleton

		public static Isa5SfcSequenceControlValidator Singleton = new Isa5SfcSequenceControlValidator();

		#endregion
		
		#region Validate Methods
		
		protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
		{
			base.ValidateSourceCore(source, results);
		}
		#endregion
		
		#region Condition Methods
		public static bool IsValidCurrentSequenceQualifier(IAcfSequenceControl control)
		{
			// The first statement-collection provider among the control's thread elements supplies
			// the links. With no provider the control counts as valid, and with no touching links
			// All also returns true.
			var provider = ((IAcfElement) control).GetThreadElements<IAcfSfcStatementCollectionProvider>().FirstOrDefault();
			if (provider == null) return true;
			
			var connections = provider.SfcStatements.OfType<IAcfLink>().Where(statement => statement.To == control || statement.From == control);
			var result = connections.All(link => Isa5SfcLinkValidator.IsValidLink(link.From, link.To));
			
			return result;
		}

		#endregion
	}
}

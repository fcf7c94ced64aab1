/*
 * Validates SFC steps. After the base symbolic-element checks, a non-initial step must be reached
 * from some transition in its network, and duplicate names are also checked against variables. The
 * duplicate lookup is the same step-and-transition search the transition validator uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	public class Isa5SfcStepValidator : Isa5SfcSymbolicElementValidator
	{
		#region Singleton
		public static Isa5SfcStepValidator Singleton = new Isa5SfcStepValidator();

		#endregion

		#region Validate Methods

		protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
		{
			base.ValidateSourceCore(source, results);

			var stepElement = source as Isa5SfcStep;
			if (stepElement == null) return;

			ValidateNonInitialStepFollowingTransition(stepElement, results);
		}

		protected override void ValidateDuplicatedName(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
		{
			base.ValidateDuplicatedName(sourceName, source, context, results);

			ValidateVariableDuplicatedName(sourceName, source, results);
		}

		private static void ValidateNonInitialStepFollowingTransition(IAcfStep step, ICollection<IAcfValidationResult> results)
		{
			// Initial steps are never checked for a preceding transition.
			if (step.IsInitial) return;

			if (!IsNonInitialStepFollowTransition(step))
				results.Add(new Isa5ValidationResult(step, String.Format(Validation.InvalidPrecedingSfcTransitionStep, step.Name), false));
		}

		private static bool IsNonInitialStepFollowTransition(IAcfStep step)
		{
			// A step outside any network returns false here, so a non-initial step without a
			// network is reported as well.
			var network = Isa5SfcLanguageContainer.GetSfcNetwork(step);
			if (network == null) return false;

			var transitions = network.OfType<Isa5SfcTransition>();
			// Scans every Isa5SfcTransition in the network; the step passes when it appears,
			// compared by reference, among any transition's succeeding steps.
			var result = transitions.Any(transition => transition.GetSucceedingSteps().Any(succeedingStep => succeedingStep == step));

			return result;
		}
		protected override IEnumerable<IAcfSfcElement> GetDuplicateSymbolicElements(IAcfSfcStatementCollectionProvider provider, IAcfSymbolicElement source, string sourceName)
		{
			return GetDuplicateSymbolicStepTransitions(provider, source, sourceName);
		}

		#endregion


	}
}

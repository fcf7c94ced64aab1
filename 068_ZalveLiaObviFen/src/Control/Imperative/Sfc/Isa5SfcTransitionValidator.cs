/*
 * Validates SFC transitions. After the base symbolic-element checks, an Isa5SfcTransition must
 * have at least one preceding and one succeeding step, and its first language container must be of
 * Boolean or STF kind. Duplicate names are checked with the shared step-and-transition lookup and
 * then against variables.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	/// <summary>
	/// 提供 []Isa5SFCTransition[] 的合法性檢查。<br/>
	/// </summary>
	public class Isa5SfcTransitionValidator : Isa5SfcSymbolicElementValidator
    {
		public static Isa5SfcTransitionValidator Singleton = new Isa5SfcTransitionValidator();
		
		#region Chart Element Validation Methods
		
		protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
		{
			base.ValidateSourceCore(source, results);

			var transitionElement = source as Isa5SfcTransition;
			if (transitionElement == null) return;

			ValidateTransitionPreceedingAndSucceedingStep(transitionElement, results);
			ValidateTransitionLanguageContainer(transitionElement, results);
		}
		
		protected override void ValidateDuplicatedName(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
		{
			// Base duplicate checks run first; the variable check then adds its own results to the
			// same list.
			base.ValidateDuplicatedName(sourceName, source, context, results);
			
			ValidateVariableDuplicatedName(sourceName, source, results);
		}
		
		protected override IEnumerable<IAcfSfcElement> GetDuplicateSymbolicElements(IAcfSfcStatementCollectionProvider provider, IAcfSymbolicElement source, string sourceName)
		{
			return GetDuplicateSymbolicStepTransitions(provider, source, sourceName);
		}

		private static void ValidateTransitionLanguageContainer(Isa5SfcTransition transition, ICollection<IAcfValidationResult> results)
		{
			// A transition with no language container produces no result, and only the first
			// container's kind is inspected.
			if (!transition.LangageContainers.Any()) return;

			switch (transition.LangageContainers.First().Kind)
			{
				case AcfLanguageContainerKind.Boolean:
				case AcfLanguageContainerKind.STF:
					break;
				// Any other kind yields one result naming the transition.
				default:
					results.Add(new Isa5ValidationResult(transition, String.Format(Validation.InvalidSfcTransitionLanguageContainer, transition.Name), false));
					break;
			}
		}

		private static void ValidateTransitionPreceedingAndSucceedingStep(Isa5SfcTransition transition, ICollection<IAcfValidationResult> results)
		{
			var network = Isa5SfcLanguageContainer.GetSfcNetwork(transition);
			// Unlike in the step validator, a transition outside any network is skipped rather
			// than reported.
			if (network == null) return;

			// Missing steps on either side, or on both, add a single result.
			if (!transition.GetPreceedingSteps().Any() || !transition.GetSucceedingSteps().Any())
				results.Add(new Isa5ValidationResult(transition, String.Format(Validation.InvalidSucceedingAndPreceedingSfcTransition, transition.Name), false));
		}
		
		#endregion
    }
	
	
}

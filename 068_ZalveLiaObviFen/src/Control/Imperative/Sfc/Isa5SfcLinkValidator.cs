/*
 * Checks SFC links in two ways. The static ValidateLinkPreceedingElement and
 * ValidateLinkSucceedingElement throw when a proposed end element is not a linkable kind or breaks
 * the simultaneous-divergence rules. The ValidateSourceCore override instead adds a validation
 * result when a link lacks either end. IsValidLink holds the pairing rule, and the sequence
 * control validator reuses it to recheck every link that touches a control.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	/// <summary>
	/// 提供 []Isa5SFCLink[] 的合法性檢查。<br/>
	/// </summary>
	public class Isa5SfcLinkValidator : Isa5Validator
	{
		/// <summary>
		/// 由 []Isa5SfcLinkValidator[] 的單體實例。
		/// </summary>
		public static Isa5SfcLinkValidator Singleton = new Isa5SfcLinkValidator();
		
		/// <summary>
		/// 檢查 []IAcfLink[] 的前一個聯結元件 []link.From[] 是否符合合法規範。<br/>
		/// </summary>
		/// <param name="link">要檢查的 []IAcfLink[] []</param>
		/// <param name="preceedingElement">[]IAcfSfcElement[] 。<br/></param>
		public static void ValidateLinkPreceedingElement(IAcfLink link, IAcfSfcElement preceedingElement)
		{
			// A missing end is accepted here; unconnected ends are reported later by
			// ValidateSourceCore instead of throwing.
			if (preceedingElement == null) return;
			
			if (!IsLinkableElement(preceedingElement))
				throw Isa5ExceptionBuilder.InvalidLinkConnectionException();
			
			// The proposed element is paired with the link's existing other end, so a new From is
			// checked against the current To.
			if (!IsValidLink(preceedingElement, link.To))
				throw Isa5ExceptionBuilder.InvalidLinkConnectionException();
		}
		
		/// <summary>
		/// 檢查 []IAcfLink[] 的後一個聯結元件 []link.To[] 是否符合合法規範。<br/>
		/// </summary>
		/// <param name="link">要檢查的 []IAcfLink[] []</param>
		/// <param name="succeedingElement">[]IAcfSfcElement[] 。<br/></param>
		public static void ValidateLinkSucceedingElement(IAcfLink link, IAcfSfcElement succeedingElement)
		{
			if (succeedingElement == null) return;
			
			if (!IsLinkableElement(succeedingElement))
				throw Isa5ExceptionBuilder.InvalidLinkConnectionException();
			
			// This mirrors the preceding check: the new To is paired with the current From.
			if (!IsValidLink(link.From, succeedingElement))
				throw Isa5ExceptionBuilder.InvalidLinkConnectionException();
		}
		
		#region Core Validate Methods

		protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
		{
			// Base checks run first for every source; the link-specific check applies only to
			// Isa5SfcLink.
			base.ValidateSourceCore(source, results);

			var linkElement = source as Isa5SfcLink;
			if (linkElement == null) return;
			
			ValidateLinkConnections(linkElement, results);
		}

		#endregion
		
		#region Chart Element Validation Methods

		/// <returns> If true, is valid to link. Is invalid otherwise. <br/></returns>
		public static bool IsValidLink(IAcfSfcElement from, IAcfSfcElement to)
		{
			// A pair with a missing side imposes no rule, so half-built links pass.
			if (from == null || to == null) return true;

			var isLeftValid = true;
			var isRightValid = true;
			// Only simultaneous-divergence controls constrain links; other qualifiers leave both
			// flags true. Example: a divergence linked to a step passes, but a divergence linked
			// to a transition sets isLeftValid to false.
			if (from is IAcfSequenceControl)
			{
				var fromQualifier = ((IAcfSequenceControl) from).Qualifier;
				if (fromQualifier == AcfSequenceQualifier.SimultaneousDivergence)
					isLeftValid = to is IAcfStep
								|| to is IAcfSfcMacroCall
								|| to is IAcfSfcJump
								|| (to is IAcfSequenceControl && ((IAcfSequenceControl) to).Qualifier == AcfSequenceQualifier.SimultaneousDivergence);
			}

			// Example: a transition linked to a divergence passes, while a step linked to a
			// divergence fails, because a step is not a transition, macro call or divergence.
			if (to is IAcfSequenceControl)
			{
				var toQualifier = ((IAcfSequenceControl)to).Qualifier;
				if (toQualifier == AcfSequenceQualifier.SimultaneousDivergence)
					isRightValid = from is IAcfTransition
								|| from is IAcfSfcMacroCall
								|| (from is IAcfSequenceControl && ((IAcfSequenceControl) from).Qualifier == AcfSequenceQualifier.SimultaneousDivergence);
			}

			return isLeftValid && isRightValid;
		}
		
		#endregion
		
		#region Actual Validation Methods
		
		private static void ValidateLinkConnections(IAcfLink link, ICollection<IAcfValidationResult> results)
		{
			if (!IsLinkBothConnected(link))
				results.Add(new Isa5ValidationResult(link, Validation.InvalidLinkConnections, false));
		}
		
		#endregion
		
		#region Condition Methods
		
		private static bool IsLinkBothConnected(IAcfLink link)
		{
			return link.From != null && link.To != null;
		}
		
		private static bool IsLinkableElement(IAcfSfcElement randomElement)
		{
			// An element is linkable when any of the five container predicates matches: step,
			// transition, sequence control, jump or macro call.
			var conditions = new []
			{
				new Predicate<IAcfSfcElement>(Isa5SfcLanguageContainer.IsStep),
				new Predicate<IAcfSfcElement>(Isa5SfcLanguageContainer.IsTransition),
				new Predicate<IAcfSfcElement>(Isa5SfcLanguageContainer.IsSequenceControl),
				new Predicate<IAcfSfcElement>(Isa5SfcLanguageContainer.IsJump),
				new Predicate<IAcfSfcElement>(Isa5SfcLanguageContainer.IsMacroCall),
			};
			return conditions.Any(condition => condition(randomElement));
		}

		#endregion
	}
}

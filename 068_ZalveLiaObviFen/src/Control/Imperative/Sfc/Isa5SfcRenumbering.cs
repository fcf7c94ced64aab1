using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Graphical;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	/// <summary>
	/// Renumbers SFC steps as S1, S2, ... and transitions as T1, T2, ... in flow order, starting
	/// from the initial steps and then sweeping any unreached elements top-to-bottom,
	/// left-to-right.
	/// </summary>
	public class Isa5SfcRenumbering : Isa5SfcRefactoring
	{
		/// <summary>
		/// Every element visited so far; the walk checks it before recursing, so loops back through
		/// jumps or links end instead of renumbering twice.
		/// </summary>
		private readonly List<IAcfSfcElement> _processed;
		private int _stepNumber;
		private int _transitionNumber;

		/// <summary>
		/// New step names whose references still carry the placeholder prefix until the walk ends.
		/// </summary>
		private readonly List<string> _renamedSteps = new List<string>();
		private readonly string _placeholder = "_" + Guid.NewGuid().ToString("N") + "_";

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
			"CA2214:DoNotCallOverridableMethodsInConstructors")]
		public Isa5SfcRenumbering(IEnumerable<IAcfSfcElement> statements):
			base(statements)
		{
			_processed = new List<IAcfSfcElement>();
		}

		/// <summary>
		/// Runs the same walk on a subclass that only records whether any name would change, so no
		/// name is touched.
		/// </summary>
		public bool IsRequired()
		{
			Isa5SfcRenumberingRequirement renumberingProcessor =
				new Isa5SfcRenumberingRequirement(Statements);
			renumberingProcessor.Process();
			return renumberingProcessor.IsRenumberingRequired;
		}

		public void Renumber()
		{
			// Wait to do the grammar checking after doing all the steps because having
			// step & transition numbers completely mangated comprises the integrity of the
			// automatic graphical adjustment logic.
			try
			{
				// Both validators must be resumed even if renumbering throws, hence the finally
				// block below.
				Isa5SfcStepValidator.Singleton.IsValidationSuspended = true;
				Isa5SfcTransitionValidator.Singleton.IsValidationSuspended = true;
				Process();
				foreach (string name in _renamedSteps)
				{
					RenameStepReferences(_placeholder + name, name);
				}
			}
			finally
			{
				Isa5SfcStepValidator.Singleton.IsValidationSuspended = false;
				Isa5SfcTransitionValidator.Singleton.IsValidationSuspended = false;
			}
		}

		protected void Process()
		{
			// Initial steps come first, so S1 always belongs to the topmost, then leftmost,
			// initial step.
			IEnumerable<IAcfStep> initialSteps = GetOrderedInitialSteps();
			foreach (IAcfStep initialStep in initialSteps.Where(step => !IsProcessed(step)))
			{
				RenumberByStep(initialStep);
			}

			// Catches elements that the walk from the initial steps never reached, such as
			// disconnected fragments; elements already numbered are skipped.
			IEnumerable<IAcfSfcElement> stepTransitions = GetOrderedNonInitialStepAndTransitions();
			foreach (IAcfSfcElement stepTransition in
				stepTransitions.Where(stepTransition => !IsProcessed(stepTransition)))
			{
				if (Isa5SfcLanguageContainer.IsStep(stepTransition))
				{
					RenumberByStep(stepTransition);
				}
				if (Isa5SfcLanguageContainer.IsTransition(stepTransition))
				{
					RenumberByTransition(stepTransition);
				}
			}
		}

		private bool IsProcessed(IAcfSfcElement element)
		{
			return (_processed.Contains(element));
		}

		private IEnumerable<IAcfStep> GetOrderedInitialSteps()
		{
			IEnumerable<IAcfStep> steps = Statements.
				OfType<IAcfStep>().Where(step => step.IsInitial);

			// Order initial steps according to TBN. This means that the steps must be processed
			// in the order they appear if the SFCs were (re)arranged from left to right. The
			// position of the first step in the SFC CANNOT be used to determine the order because
			// it may actually be lower than the succeeding step. Then in this case
			// position of the first step vs. renumbered order mismatch as in the following diagram will result:
			
			// |T2|--S2--|T1|--S1--
			//
			// However sorting them according to their respective positions will definitely resolve
			// this issue. TBN however fails to take this factor into consideration; he uses the Id
			// to determine the processing order of the initial steps. Since we cannot ensure that
			// the steps in the document was read using the position's sorting criteria, we will
			// sort it again by position such that the renumbering will look in order.
			return steps.OfType<Isa5SfcStep>().OrderBy(step => step.Point.Pt.Y).
				ThenBy(step => step.Point.Pt.X).Select(step => (IAcfStep)step);
		}

		/// <summary>
		/// The ordering is by Y then X, so an element at (10, 5) comes before one at (0, 20).
		/// </summary>
		private IEnumerable<IAcfSfcElement> GetOrderedNonInitialStepAndTransitions()
		{
			var nonInitialAndTransitions = Statements
				.Where(element => (element is IAcfStep && !(element as IAcfStep).IsInitial) ||
					element is IAcfTransition)
                .OfType<Isa5SfcElement>()
				.ToList();

			// Elements that are not Isa5SfcElement are dropped by the OfType filter above and are
			// never renumbered by this sweep.
			return nonInitialAndTransitions.OrderBy(stepTransition =>
					stepTransition.Point.Pt.Y).ThenBy(stepTransition =>
					stepTransition.Point.Pt.X).Select(stepTransition => (IAcfSfcElement)stepTransition);

		}

		/// <summary>
		/// Depth-first: a transition is numbered, then each following step, and from each step its
		/// own transitions, before the next sibling step.
		/// </summary>
		private void RenumberByTransition(IAcfSfcElement transition)
		{
			ProcessStepTransition(transition, "T", ref _transitionNumber);

			var followingSteps = GetSucceedingSteps(transition);
			// Sort the steps by Left-to-Right since it was not sorted.
			var orderedSteps = followingSteps.OrderBy(step => ((IAcfPointProvider)step).Point.Pt.X);
			foreach (IAcfStep succeedingStep in orderedSteps.Where(step => !IsProcessed(step)))
			{ 
				RenumberByStep(succeedingStep);
			}
		}

		/// <summary>
		/// Transitions are taken in priority order first; X position only breaks ties between equal
		/// priorities.
		/// </summary>
		private void RenumberByStep(IAcfSfcElement step)
		{
			ProcessStepTransition(step, "S", ref _stepNumber);

			var followingTransitions = GetSucceedingTransitions(step);
			// Sort the transition by priority and then by Left-to-Right
			var orderedTransitions = followingTransitions.OrderBy(transition => transition.Priority).
				ThenBy(transition => ((IAcfPointProvider)transition).Point.Pt.X);

			foreach (IAcfTransition succeedingTransition in orderedTransitions.Where(transition => !IsProcessed(transition)))
			{
				RenumberByTransition(succeedingTransition);
			}
		}

		// Navigate the SFC logic to eventually get the transitions to renumber.
		private IEnumerable<IAcfTransition> GetSucceedingTransitions(IAcfSfcElement from)
		{
			// Recursion stops at the first transition, so pass-through elements such as branches
			// are walked through.
			if (from is IAcfTransition)
			{
				return Enumerable.Repeat((IAcfTransition)from, 1);
			}
			// A jump ends a transition search; the jump's target is reached only through
			// GetSucceedingSteps.
			if (from is IAcfSfcJump)
			{
				return Enumerable.Empty<IAcfTransition>();
			}

			IEnumerable<IAcfLink> links = Statements.OfType<IAcfLink>();
			IEnumerable<IAcfLink> childrenLinks = links.Where(link => link.From == from);
			IEnumerable<IAcfSfcElement> childrenElements = childrenLinks.Select(link => link.To).
				Where(element => element != null);
			// Repeat the call for each child
			return childrenElements.SelectMany<IAcfSfcElement, IAcfTransition>(
				element => GetSucceedingTransitions(element));
		}

		/// <summary>
		/// Follows a jump to its target step, so a step reached only through a jump is still
		/// numbered in flow order.
		/// </summary>
		private IEnumerable<IAcfStep> GetSucceedingSteps(IAcfSfcElement from)
		{
			if (from is IAcfStep)
			{
				return Enumerable.Repeat((IAcfStep)from, 1);
			}
			if (from is IAcfSfcJump)
			{
				if (((IAcfSfcJump)from).Step != null)
				{
					return GetSucceedingSteps(((IAcfSfcJump)from).Step);
				}
				return Enumerable.Empty<IAcfStep>();
			}

			IEnumerable<IAcfLink> links = Statements.OfType<IAcfLink>();
			IEnumerable<IAcfLink> childrenLinks = links.Where(link => link.From == from);
			IEnumerable<IAcfSfcElement> childrenElements = childrenLinks.Select(link => link.To).
				Where(element => element != null);
			// Repeat the call for each child
			return childrenElements.SelectMany<IAcfSfcElement, IAcfStep>(
				element => GetSucceedingSteps(element));
		}

		/// <summary>
		/// Only names that contain the prefix followed by digits are counted and renamed; any other
		/// name keeps its text and does not use up a number, but the element is still marked
		/// processed.
		/// </summary>
		private void ProcessStepTransition(IAcfSfcElement stepTransition, string prefix, ref int number)
		{
			// Unanchored pattern: "MyS3" also matches and would become "S4" when it is the fourth
			// numbered step.
			string regex = prefix + @"(?<number>\d+)";
			Match match = Regex.Match(stepTransition.Name, regex);
			if (match.Success)
			{
				// The counter only advances on a match, so with S1, X, S7 in order, S7 is renamed
				// S2.
				string name = prefix + (++number);
				if (name != stepTransition.Name)
				{
					NameMismatch(stepTransition, name);
				}
			}

			_processed.Add(stepTransition);
		}

		/// <summary>
		/// Renames references before the step's own name changes, because the old name is needed to
		/// find them. They first take a placeholder name, so a later step whose old name is this new
		/// name does not take them too; Renumber gives them the new name at the end.
		/// </summary>
		protected virtual void NameMismatch(IAcfSfcElement stepTransition, string name)
		{
			if (stepTransition is IAcfStep)
			{
				RenameStepReferences(stepTransition.Name, _placeholder + name);
				_renamedSteps.Add(name);
			}
			stepTransition.Name = name;
		}

		/// <summary>
		/// Requirement check; it only sets a flag and never renames anything.
		/// </summary>
		private class Isa5SfcRenumberingRequirement : Isa5SfcRenumbering
		{
			public bool IsRenumberingRequired;

			public Isa5SfcRenumberingRequirement(IEnumerable<IAcfSfcElement> statements):
				base(statements)
			{
			}

			protected override void NameMismatch(IAcfSfcElement stepTransition, string name)
			{
				// Stays true once any mismatch is found; the walk still runs to the end.
				IsRenumberingRequired |= true;
			}
		}
	}
}

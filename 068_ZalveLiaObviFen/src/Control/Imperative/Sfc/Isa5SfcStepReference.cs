/*
 * An SFC element that points to a step by its Name. UpdateReferencesCore sets Step from the symbol
 * table's lookup, and assigning the instance it already holds leaves it unchanged.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	public class Isa5SfcStepReference : Isa5SfcElement
	{
		public Isa5SfcStepReference(IAcfElement context) 
			: base(context)
		{
		}

		public IAcfStep Step
		{
			get { return _step; }
			set
			{
				SetStep(value);
			}
		}

		void SetStep(IAcfStep step)
		{
			if (Step == step) return;

			_step = step;
		}

		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolTable)
		{
			SetStep(symbolTable.Find<IAcfStep>(Name));
		}

		private IAcfStep _step;
	}
}

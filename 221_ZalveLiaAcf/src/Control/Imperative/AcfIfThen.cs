using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Represents a selection statement.
	/// </summary>
	public class AcfIfThen :
		AcfConditional,
		IAcfIfThen
	{
		IAcfSelectionAlternative _trueAlternative = null;

		/// <summary>
		/// Override to supply a different alternative type; called once, on first access to
		/// TrueAlternative.
		/// </summary>
		protected virtual IAcfSelectionAlternative CreateTrueAlternativeCore()
		{
			return new AcfSelectionAlternative();
		}

		IAcfSelectionAlternative InitializeTrueAlternative()
		{
			this._trueAlternative = CreateTrueAlternativeCore();
			// Register the new alternative as a child before handing it out.
			PostInitializeChild(this._trueAlternative);

			return this._trueAlternative;
		}

		/// <summary>
		/// Gets the <b>true</b> alternative of this statement.
		/// </summary>
		/// <value>
		/// A <see cref="IAcfSelectionAlternative"/> object which represents
		/// the <b>true</b> alternative of this statement.
		/// </value>
		public IAcfSelectionAlternative TrueAlternative
		{
			// Not locked, so two threads reading at once may each create an alternative and one
			// replaces the other.
			get { return this._trueAlternative ?? InitializeTrueAlternative(); }
		}
	}
}

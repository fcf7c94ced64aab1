/*
 * Defines action qualifiers and an action control that pairs a settable qualifier with settable
 * indicator and duration variable accesses.
 */
namespace ZalveLia.Acf.Control.Imperative.Sfc
{
	/// <summary>
	/// Every value is given explicitly from 0 to 10, so reordering the members leaves each number
	/// unchanged.
	/// </summary>
	public enum AcfActionQualifier : int
	{
		N = 0,
		R = 1,
		S = 2,
		L = 3,
		D = 4,
		P = 5,
		SD = 6,
		DS = 7,
		SL = 8,
		P1 = 9,
		P0 = 10
	}

	public interface IAcfActionControl : IAcfSfcElement
	{
		AcfActionQualifier Qualifier
		{
			get;
			set;
		}

		IAcfVariableAccess Indicator
		{
			get;
			set;
		}

		IAcfVariableAccess Duration
		{
			get;
			set;
		}
	}
}

/*
 * An unconditional return is a statement with no value, so GetValueCore always returns
 * AcfValue.NoValue.
 */
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Represents a unconditional return.
	/// </summary>
	public class AcfReturn :
		AcfExpression,
		IAcfReturn
	{
		protected override IAcfValue GetValueCore()
		{
			return AcfValue.NoValue;
		}
	}
}

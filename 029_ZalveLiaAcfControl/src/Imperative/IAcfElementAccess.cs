/*
 * An expression that refers to an element through a settable Reference string.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfElementAccess : IAcfExpression
	{
		string Reference
		{
			get;
			set;
		}
	}
}

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// An expression with a left and a right side.
	/// </summary>
	public interface IAcfBinary : IAcfLeftExpressionProvider, IAcfRightExpressionProvider
	{
	}
}

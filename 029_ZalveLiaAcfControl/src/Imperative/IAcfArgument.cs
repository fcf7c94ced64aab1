/*
 * Describes an argument tied to an IAcfPouCall, with input and output flags and an inherited Right
 * expression.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	[System.CLSCompliant(false)]
	public interface IAcfArgument : IAcfVariableAccess, IAcfRightExpressionProvider
	{
		IAcfPouCall PouCall
		{
			get;
		}

		bool IsInput
		{
			get;
		}

		bool IsOutput
		{
			get;
		}
	}
}

/*
 * An iteration block with separate settable control blocks for initialization and for progress.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	using ZalveLia.Acf.Core.Authoring;

	public interface IAcfFor : IAcfIterationBlock
	{
		IAcfForControlBlock Initialization
		{
			get;
			set;
		}

		IAcfForControlBlock Progress
		{
			get;
			set;
		}
	}
}

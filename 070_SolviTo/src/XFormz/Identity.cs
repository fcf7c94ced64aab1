/*
 * Pass-through stage: Process rewinds the input and copies its text unchanged to the output.
 */
namespace XFormz
{
	public class Identity : Base
	{
		public Identity() : base((ReadConnector) null, (WriteConnector) null)
		{}
		public Identity(ReadConnector xcIn, WriteConnector xcOut) : base(xcIn, xcOut)
		{}

		public override void	Process()
		{
			base.Process();
			CopyInToOut();
		}
	}
}

/*
 * Tee stage: Process copies the input text to the normal output, then rewinds the input and copies
 * it again to a side connector. PostProcess and TearDown close the side stream. Unlike
 * Base.TearDown, this TearDown leaves the main connectors open.
 */
using System.IO;

namespace XFormz
{
	public class Splitter : Base
	{
		WriteConnector	m_xcSide;

		public WriteConnector	SideConnector
		{
			get { return m_xcSide; }
		}
		
		public Splitter(ReadConnector xcIn, WriteConnector xcOut, System.IO.Stream st) : base(xcIn, xcOut)
		{
			m_xcSide = new WriteConnector(st);
		}
		public Splitter(ReadConnector xcIn, WriteConnector xcOut, WriteConnector xcSide) : base(xcIn, xcOut)
		{
			m_xcSide = xcSide;
		}
		public Splitter(System.IO.Stream st) : base(null, null)
		{
			m_xcSide = new WriteConnector(st);
		}
		public Splitter(string filePath) : base(null, null)
		{
			m_xcSide = new WriteConnector(new FileStream(filePath, FileMode.Create));
		}
		public Splitter() : base(null, null)
		{
			m_xcSide = null;
		}

		public override void	Process()
		{
			base.Process();

			// base.Process has just rewound the input, so this is normally its start.
			long	lStreamPosition = m_xcIn.BackingStream.Position;
			CopyInToOut();
			// The first copy drains the input; seeking back and taking a fresh reader lets the
			// side copy see the same text.
			m_xcIn.BackingStream.Seek(lStreamPosition, SeekOrigin.Begin);
			StreamReader	sr	= m_xcIn.GetStreamReader();
			StreamWriter	sw	= m_xcSide.GetStreamWriter();
			CopyStream(sr, sw);
		}
		public override void	PostProcess()
		{
			m_xcSide.CloseConnector();
		}
		public override void	TearDown()
		{
			m_xcSide.CloseConnector();
			m_xcSide = null;
		}
	}
}

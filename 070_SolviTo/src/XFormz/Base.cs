/*
 * Abstract pipeline stage with one reading and one writing connector and a five-step lifecycle
 * (SetUp, PreProcess, Process, PostProcess, TearDown) that subclasses override and a chain such as
 * Lattice calls in that order. PreProcess and Process both rewind the input to its start. TearDown
 * closes and drops both connectors.
 */
namespace XFormz
{
	using System.IO;
	using System.Reflection;

	public abstract class Base
	{
		protected ReadConnector		m_xcIn;		// reading connector
		protected WriteConnector	m_xcOut;	// writing connector

		protected static void	CopyStream(StreamReader sr, StreamWriter sw)
		{
			char [] buf = new char[2048];
			// Peek returns -1 once the input is drained, so the loop copies chunks of up to 2048
			// chars; the last chunk may be shorter, which count covers.
			while(sr.Peek() >= 0) {
				int count = sr.Read(buf, 0, 2048);
				sw.Write(buf, 0, count);
			}
		}
		public static Stream GetResourceStreamFromName(Assembly assembly, string resourceName)
		{
			Stream s = assembly.GetManifestResourceStream(resourceName);

			if(s == null) {
				// Search in local assembly
				Assembly la = Assembly.GetExecutingAssembly();
				// Tries the executing assembly only when it differs from the one given; if neither
				// holds the resource, null is returned.
				if(assembly.GetHashCode() != la.GetHashCode()) {
					s = la.GetManifestResourceStream(resourceName);
				}
			}

			return s;
		}


		public	ReadConnector	Incoming {
			get { return m_xcIn; }
			set { m_xcIn = value; }
		}
		public	WriteConnector	Outgoing {
			get { return m_xcOut; }
			set { m_xcOut = value; }
		}

		public Base()
		{
		}
		public Base(ReadConnector xcIn, WriteConnector xcOut)
		{ m_xcIn = xcIn; m_xcOut = xcOut; }

		protected void	CopyInToOut()
		{
			StreamReader	sr = m_xcIn.GetStreamReader();
			StreamWriter	sw = m_xcOut.GetStreamWriter();
			CopyStream(sr, sw);
		}

		public virtual void	SetUp()
		{}
		public virtual void	PreProcess()
		{ m_xcIn.ResetConnector(); }
		public virtual void	Process()
		{ m_xcIn.ResetConnector(); }
		public virtual void	PostProcess()
		{}
		public virtual void	TearDown()
		{
			m_xcOut.CloseConnector();
			m_xcOut = null;
			m_xcIn.CloseConnector();
			m_xcIn = null;
		}
	}
}

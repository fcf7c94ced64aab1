/*
 * Chains stages into one pipeline. Add links each new stage to the previous one through a fresh
 * MemoryStream, the first stage reads the lattice's own input, and SetUp attaches the lattice's
 * output to the last stage. Each lifecycle step runs the lattice's own step and then a multicast
 * delegate built by Add, so stages run in the order they were added. Run drives one pass, and
 * ReWire swaps in new endpoints for another.
 */
using System;
using System.Xml;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Xml.Schema;

namespace XFormz
{
	public class Lattice : Base, IDisposable
	{
		// these are needed to make delegates or anonymous methods work
		// we don't want any parameters, so this fits the bill
		protected delegate void	XFormInvoke();

		// members
		protected	ArrayList		m_XForms;

		protected	XFormInvoke		m_SetUp;
		protected	XFormInvoke		m_PreProcess;
		protected	XFormInvoke		m_Process;
		protected	XFormInvoke		m_PostProcess;
		protected	XFormInvoke		m_TearDown;

		protected	bool		m_bRunning;

		private bool disposed;

		/// <summary>
		/// Set only by constructors that take the output as a caller Stream; while it is null, Run
		/// closes the output itself, as with outputs opened from a file path.
		/// </summary>
		System.IO.Stream m_callerStream;
		
		public int Count
		{
			get	{ return m_XForms.Count; }
		}

		#region ctors

		public Lattice() : base((ReadConnector) null, (WriteConnector) null)
		{
			m_XForms = new ArrayList();
		}
		/// <summary>
		/// These constructors skip the list creation of the default one, so WireInAndOut finds
		/// m_XForms null and creates it empty.
		/// </summary>
		public Lattice(Stream stIn, Stream stOut)
		{
			Init(stIn, stOut);
			m_callerStream = stOut;
		}
		public Lattice(string sInFile, Stream stOut)
		{
			FileStream	fs = new FileStream(sInFile, FileMode.Open, FileAccess.Read);
			Init(fs, stOut);
			m_callerStream = stOut;
		}
		public Lattice(Stream stIn, string sOutFile)
		{
			FileStream	fs = new FileStream(sOutFile, FileMode.Create);
			Init(stIn, fs);
		}
		public Lattice(string sInFile, string sOutFile)
		{
			FileStream	fsIn		= new FileStream(sInFile, FileMode.Open);
			FileStream	fsOut	= new FileStream(sOutFile, FileMode.Create);
			Init(fsIn, fsOut);
		}
		public Lattice(XmlDocument xmlDocument, Stream stOut)
		{
			Init(xmlDocument, stOut);
			m_callerStream = stOut;
		}
		public Lattice(XmlDocument xmlDocument, string sOutFile)
		{
			FileStream	fs = new FileStream(sOutFile, FileMode.Create);
			Init(xmlDocument, fs);
		}

		#endregion

		#region dtor/dispose

		private void Dispose(bool disposing)
		{
			// Only an explicit Dispose tears the stages down; the finalizer path just marks the
			// object disposed.
			if(!this.disposed)
			{
				if(disposing)
				{
					TearDown();
				}
			}
			disposed = true;         
		}

		/// <summary>
		/// Gives each pair of neighbouring stages whose shared stream can no longer both read and
		/// write, for example a closed one, a new 2048-byte MemoryStream on both ends; usable
		/// streams are kept.
		/// </summary>
		private void FixupConnectors()
		{
			if (m_XForms.Count > 1)
			{				
				for (int i = 1; i < m_XForms.Count; i++)
				{


					Base b1 = (Base) m_XForms[i];
					// Checking starts at the second stage, because the first stage reads the
					// lattice input that Init has just replaced.
					if (b1.Incoming.BackingStream.CanRead && b1.Incoming.BackingStream.CanWrite)
					{
						Trace.WriteLine("stream OK");
					}
					else
					{
						Trace.WriteLine("stream closed?");
						Base b0 = (Base) m_XForms[i-1];
						b1.Incoming.BackingStream = null;
						b0.Outgoing.BackingStream = null;
						b1.Incoming.BackingStream  = new MemoryStream(2048);
						b0.Outgoing.BackingStream = b1.Incoming.BackingStream;
					}
				}
			}
		}


		~Lattice()
		{                           
			Dispose(false);
		}


		#endregion


		protected void				Init(Stream stIn, Stream stOut)
		{
			m_xcIn	= new ReadConnector(stIn);
			m_xcOut = new WriteConnector(stOut);

			WireInAndOut();
		}
		protected void				Init(XmlDocument xmlDocument, Stream stOut)
		{
			m_xcIn	= new ReadNodeConnector(xmlDocument);
			m_xcOut = new WriteConnector(stOut);

			WireInAndOut();
		}

		/// <summary>
		/// While the list is being built it only creates one; on a rewire it points the first stage
		/// at the new input and throws if there are no stages. The output reaches the last stage
		/// only in SetUp.
		/// </summary>
		protected void				WireInAndOut()
		{
			// must have an empty container, or have some XFormz...
			if(m_XForms == null) {
				m_XForms = new ArrayList();
				return;
			}
			if(m_XForms.Count > 0) {
				((Base) m_XForms[0]).Incoming = m_xcIn;
			} else
				throw new InvalidOperationException("cannot reset an empty XFormz.Lattice instance");
		}

		/// <summary>
		/// The XForm gets no connectors here; Add supplies its input, and a later Add or SetUp
		/// supplies its output.
		/// </summary>
		public int					Add(string sTransform)
		{
			XForm	xform = new XForm(null, null, sTransform);
			return	Add(xform);
		}
		public int					Add(Base xfbNew)
		{
			ReadConnector	rc = null;

			// Example: adding A, then B: A reads m_xcIn; on adding B, A gets a writer over a new
			// MemoryStream and B a reader over that same stream.
			if(m_XForms.Count == 0) {
				rc = m_xcIn;
			} else {
				Base	xbLast	= ((Base) m_XForms[m_XForms.Count-1]);
				WriteConnector	wc	= new WriteConnector(new MemoryStream(2048));
				xbLast.Outgoing		= wc;
				rc					= new ReadConnector(wc.BackingStream);
			}
			int i = m_XForms.Add(xfbNew);
			xfbNew.Incoming = rc;

			// Handlers chain in add order, so every lifecycle step runs the stages first to last.
			m_SetUp			+= new XFormInvoke(xfbNew.SetUp);
			m_PreProcess	+= new XFormInvoke(xfbNew.PreProcess);
			m_Process		+= new XFormInvoke(xfbNew.Process);
			m_PostProcess	+= new XFormInvoke(xfbNew.PostProcess);
			m_TearDown		+= new XFormInvoke(xfbNew.TearDown);

			return i;
		}
		/// <summary>
		/// Must run before Process: only here does the last stage get the lattice output, and
		/// without it that stage's Outgoing is still unset.
		/// </summary>
		public override void	SetUp()
		{
			((Base) m_XForms[m_XForms.Count-1]).Outgoing = m_xcOut;

			// Base.SetUp()
			base.SetUp();

			// let's go
			m_SetUp();
		}
		public override void	PreProcess()
		{
		    base.PreProcess();
			m_PreProcess();
		}
		public override void	Process()
		{
			// The lattice step rewinds its input; each stage's own Process then rewinds its
			// incoming stream, so it reads what its predecessor wrote from the beginning.
			base.Process();
			m_Process();
			m_xcOut.BackingStream.Flush();
		}
		public override void	PostProcess()
		{
			base.PostProcess();
			m_PostProcess();
		}
		public override void	TearDown()
		{
			base.TearDown();
			m_TearDown();
		}
		public void				Run()
		{
			m_bRunning = true;
			if(m_XForms.Count > 0) {
				SetUp();
					PreProcess();
					Process();
					PostProcess();
					// The input is closed after every run, so running again needs new input via
					// ReWire.
					m_xcIn.CloseConnector();
					if (m_callerStream == null)
					{
						m_xcOut.CloseConnector();
					}
			} else {
				throw new InvalidOperationException("cannot call Run()" +
					"on an empty Lattice");
			}
			m_bRunning = false;
		}

		#region Rewire methods
		/// <summary>
		/// Opens or takes new endpoints, reconnects the first stage, and replaces intermediate
		/// streams that no longer work; the last stage gets the new output at the next SetUp.
		/// </summary>
		public void				ReWire(string sInFile, string sOutFile)
		{
			FileStream	fsIn = new FileStream(sInFile, FileMode.Open);
			FileStream	fsOut	= new FileStream(sOutFile, FileMode.Create);
			Init(fsIn, fsOut);
			FixupConnectors();
		}
		public void				ReWire(Stream sIn, string sOutFile)
		{
			FileStream	fsOut	= new FileStream(sOutFile, FileMode.Create);
			Init(sIn, fsOut);
			FixupConnectors();
		}
		public void				ReWire(string sInFile, Stream sOut)
		{
			FileStream	fsIn = new FileStream(sInFile, FileMode.Open);
			Init(fsIn, sOut);
			FixupConnectors();
		}
		public void				ReWire(Stream sIn, Stream sOut)
		{
			Init(sIn, sOut);
			FixupConnectors();
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// Finalization is suppressed first, so the finalizer never runs after an explicit
			// Dispose.
			GC.SuppressFinalize(this);
			Dispose(true);		
		}

		#endregion
	}
}

/*
 * Carries the sink and source parameter IDs of a changed link as event data that is read-only
 * after construction.
 */
using ZenmeTro;
namespace ZalmeNex
{
	internal class LinkChangedEventArgs : System.EventArgs
	{

		private ParameterID m_source;
		private ParameterID m_sink;

		public ParameterID Sink { get { return m_sink; } }
		public ParameterID Source { get { return m_source; } }

		/// <summary>
		/// Sink comes first here, so swapped arguments at a call site would silently reverse the
		/// link's direction.
		/// </summary>
		public LinkChangedEventArgs(ParameterID sink, ParameterID source)
		{
			m_source = source;
			m_sink = sink;
		}
	}
}

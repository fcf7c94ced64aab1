/*
 * Holds one public allow flag per ICMP message kind, split into inbound requests and outbound
 * replies, which callers set directly.
 */
namespace SolviTo.WFCU
{
	public class ICMPSettings
	{
		public bool m_bAllowInboundEchoRequest;
		public bool m_bAllowInboundMaskRequest;
		public bool m_bAllowInboundRouterRequest;
		public bool m_bAllowInboundTimestamp;
		public bool m_bAllowOutboundDestinationUnreachable;
		public bool m_bAllowOutboundPacketTooBig;
		public bool m_bAllowOutboundParameterProblem;
		public bool m_bAllowOutboundSourceQuench;
		public bool m_bAllowOutboundTimeExceeded;
		public bool m_bAllowRedirect;
	
		/// <summary>
		/// Assigns nothing, so every flag keeps the bool default of false until a caller sets it.
		/// </summary>
		public ICMPSettings()
		{
		}		
	}
}

/*
 * A session with no members of its own beyond AcfServiceProviderElement and IAcfSession.
 */
namespace ZalveLia.Acf.DeviceManagement
{
	public class AcfSession : AcfServiceProviderElement, IAcfSession
	{
		public AcfSession()
		{
		}
	}
}

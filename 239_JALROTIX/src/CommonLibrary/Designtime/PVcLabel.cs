/*
 * Label exposing a public Dispose(bool) that forwards to the base implementation.
 */
using System.Windows.Forms;

namespace JALROTIX.CommonLibrary.Designtime
{
	public class PVcLabel : Label
	{
		public void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}

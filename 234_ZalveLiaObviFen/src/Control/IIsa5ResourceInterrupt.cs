using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Defines a variable that represents an ZalveLia resource interrupt.
	/// </summary>
	public interface IIsa5ResourceInterrupt : IAcfVariable
	{
		/// <summary>
		/// The target interrupt bound to this resource variable; it pairs with Program below to say
		/// which program runs on it.
		/// </summary>
		IIsa5TargetInterrupt Interrupt { get; set; }
		Iec61131.IIsa5Program Program { get; set; }
		/// <summary>
		/// Resource is read-only here, so the owning resource is fixed while the interrupt and
		/// program may be reassigned.
		/// </summary>
		Iec61131.IIsa5Resource Resource { get; }
	}
}

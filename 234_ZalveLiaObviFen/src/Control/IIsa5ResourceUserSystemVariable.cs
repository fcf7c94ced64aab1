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
	/// Defines a variable that represents an ZalveLia resource user system variable.
	/// </summary>
	public interface IIsa5ResourceUserSystemVariable : IAcfVariable
	{
		/// <summary>
		/// The target user system variable this resource variable stands for; unlike an interrupt,
		/// the owning Resource below can also be set.
		/// </summary>
		IIsa5TargetUserSystemVariable TargetVariable { get; set; }
		Iec61131.IIsa5Resource Resource { get; set; }
	}
}

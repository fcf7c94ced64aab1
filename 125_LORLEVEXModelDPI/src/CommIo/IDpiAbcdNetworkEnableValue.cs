using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.CommIo
{
	/// <summary>
	/// The ItemContent for a packed Networkenable or Networkactual for the control 
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T")]
	public interface IDpiAbcdNetworkEnableValue
		: IWritableData<DpiAbcdIoEnable>, ITrendData
	{
		/// <summary>
		/// Manager of this item
		/// </summary>
		IDpiCommIoDLEnableClass Manager { get; }
		/// <summary>
		/// The parameter that controls Control IO Enable.
		/// </summary>
		IDpiParameterItemEnum ControllerIOParameter { get; }
		/// <summary>
		/// The paramter that controls Master-Slave Input Enable
		/// </summary>
		IDpiParameterItemEnum MasterSlaveInputParameter { get; }
		/// <summary>
		/// The parameter that controls Master-Slave Output Enable.
		/// </summary>
		IDpiParameterItemEnum MasterSlaveOutputParameter { get; }
    }
}

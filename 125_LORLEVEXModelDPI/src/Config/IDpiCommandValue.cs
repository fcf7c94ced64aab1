using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// reads / writes configuration commands
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T")]
	public interface IDpiCommandValue
		: IWritableData<DpiConfigCommands>, ITrendData
	{
		/// <summary>
		/// the configuration class using this configuration command.
		/// </summary>
		IDpiConfigClass Manager { get; }
	}
}

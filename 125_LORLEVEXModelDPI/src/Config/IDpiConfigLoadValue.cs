using LORLEVEX.Utilities;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// Provides the ability to read and load configuration blocks (ConfigLiveValues of DpiConfigBlockData)
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T")]
	public interface IDpiConfigLoadValue
		: IWritableData<DpiConfigBlockData>
	{
		/// <summary>
		/// the <see cref="IDpiConfigItem"/> interface
		/// </summary>
		IDpiConfigItem ConfigItem { get; }
		/// <summary>
		/// the <see cref="Manager"/> interface
		/// </summary>
		IDpiConfigClass Manager { get; }
    }
}

using System.ComponentModel;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// Describes an object capable of provide access to AcfCategory object.
	/// </summary>
	public interface IAcfCategoryProvider
	{
		/// <summary>
		/// Get-only, so the category cannot be replaced through this interface.
		/// </summary>
		IAcfCategory Category { get; }
	}
}

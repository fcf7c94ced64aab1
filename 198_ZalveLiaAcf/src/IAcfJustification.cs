using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf
{
	/// <summary>
	/// Provides access to a justification (Needed to replace the missing data).
	/// </summary>
	public interface IAcfJustification
	{
		/// <summary>
		/// Get-only. This interface offers no way to mark an element as justified.
		/// </summary>
		bool IsJustified { get; }

		/// <summary>
		/// Gets the data source provider which could be used to get missing data source...
		/// </summary>
		IAcfBuildDataSourceProvider Justifier { get; }
	}
}

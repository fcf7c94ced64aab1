namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Model.Core;

	/// <summary>
	/// Defines the value object of a parameter item's value that the item holds itself (such as a
	/// scaling value), as opposed to its offline values.
	/// </summary>
	public interface IDpiParameterValueInternalInfo<TData> : IChangingData<TData>
	{
	}
}

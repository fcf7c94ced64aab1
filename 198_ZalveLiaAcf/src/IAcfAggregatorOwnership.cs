namespace ZalveLia.Acf
{
	/// <summary>
	/// Provides interface for service which checks that the AcfElement object
	/// is owning the specified component.
	/// </summary>
	public interface IAcfAggregatorOwnership
	{
		/// <summary>
		/// Determines if the aggregated object is owning the element.
		/// </summary>
		/// <param name="component"></param>
		/// <returns></returns>
		bool IsOwnsComponent(IAcfElement component);
	}
}

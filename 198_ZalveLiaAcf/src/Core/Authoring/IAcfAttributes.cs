namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// Provides access to attribute shared by several objets.
	/// </summary>
	public interface IAcfAttributes
	{
		/// <summary>
		/// A plain int, so no flags enum limits which bits are set.
		/// </summary>
		int Attributes { get; set; }
	}
}

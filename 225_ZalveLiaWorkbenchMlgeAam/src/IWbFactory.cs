using ZalveLia.Acf;

namespace ZalveLia.Workbench.Mlge.Aam
{
	/// <summary>
	/// Defines a factory of parts.
	/// </summary>
	public interface IWbFactory<T> : IWbAcfPart, Workbench.Aam.IWbPart, IAcfFactory, IAcfPart
	{
		/// <summary>
		/// Creates part instance.
		/// </summary>
    /// <param name="args">Extra arguments.</param>
		/// <returns>Instance created.</returns>
		T Create(params object[] args);
	}
}

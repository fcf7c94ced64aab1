namespace LORLEVEX.Model.DPI.Parameters
{
	/// <summary>
	/// International Parameter Text for a particular culture, the name of the parameter
	/// and the units text for the parameter.
	/// </summary>
	public struct InternationalParmText
	{
		/// <summary>
		/// Name of the parameter.
		/// </summary>
		public string Name;

		/// <summary>
		/// Units text for the parameter.
		/// </summary>
		public string Units;
	}
}

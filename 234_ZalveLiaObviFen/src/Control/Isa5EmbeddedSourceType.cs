namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Enumerates the types of sources you can embed into reports.
	/// </summary>
	public enum Isa5EmbeddedSourceType
	{
		/// <summary>
		/// The source code is for the project.
		/// </summary>
		Project = 0,

		/// <summary>
		/// The source code is for a device.
		/// </summary>
		Device,

		/// <summary>
		/// The source code is for a resource.
		/// </summary>
		Resource
	}
}

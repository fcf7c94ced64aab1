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
		Resource,
		// What 068's resources read a null source type as; no file gives its value, so the next free one is taken.
		Auto = 3
	}
}

namespace JALROTIX.PanelDeviceLibrary
{
	/// <summary>
	/// Target platforms supported.
	/// </summary>
	public enum PlatformSupported
	{
		/// <summary>
		/// Platforms a panel device can target, alone or both together.
		/// </summary>
		PVcOnly,
		PV800Only,
		PVcAndPV800
	}
}

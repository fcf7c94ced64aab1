namespace PF755_PCAMWizard
{
	/// <summary>
	/// Values are explicit, so reordering members keeps each name's number.
	/// </summary>
	public enum CamReference : int
	{
		Main = 0,
		Aux = 1,
		/// <summary>Cam one (Main), as the cam page names it.</summary>
		One = Main,
	}

	public enum CamType : int
	{
		Linear = 0,
		Cubic = 1,
	}
}

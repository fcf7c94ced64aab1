 
 namespace ZalveLia.Acf.Control.Imperative.Ld
 {
 	/// <summary>
 	/// Represents an abstract right ladder diagram power rail.
 	/// </summary>
	public abstract class AcfRightPowerRail : AcfPowerRail, IAcfRightPowerRail
	{
		/// <summary>
		/// Represents the class constructor.
		/// </summary>
		public AcfRightPowerRail() { }
	}
}

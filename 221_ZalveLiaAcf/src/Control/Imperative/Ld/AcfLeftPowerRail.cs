 
 namespace ZalveLia.Acf.Control.Imperative.Ld
 {
 	/// <summary>
 	/// Represents an abstract left ladder diagram power rail.
 	/// </summary>
	public abstract class AcfLeftPowerRail : AcfPowerRail, IAcfLeftPowerRail
	{
		/// <summary>
		/// Represents the class constructor.
		/// </summary>
		public AcfLeftPowerRail() { }
	}
}

namespace ZalveLia.ObviFen.Control
{
	/// <summary>Enumerates the options when there contains complex wiring variable(s) on the device.</summary>
	public enum Isa5IODeviceComplexOption
	{
		/// <summary>Specifies none.</summary>
		None = 0,
		
		/// <summary>
		///		Specifies to use pre-set size that can be defined in the database file of the hardware target, datamodel.xml.
		///		Otherwise, the first defined size of the element within the complex wiring variable will be used this size for 
		///		all wiring elements.
		/// </summary>
		PresetSize = 1,

		/// <summary>
		///		Specifies to use the first defined size of the element within the complex wiring variable for this element. 
		///		Otherwise, pre-set size, that can be defined in the datamodel.xml database file of the hardware target, 
		///		will be used for this element.
		/// </summary>
		FirstDefinedSize = 2,

		/// <summary>
		///		Specifies to use defined size only. If there remains some part of elements in the complex wiring variable 
		///		which are not defined in the device on database file (datamodel.xml), it occurred the error will appear.
		/// </summary>
		AllDefinedSize = 3
	}
}

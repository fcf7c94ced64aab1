namespace ZalveLia.ObviFen.DeviceManagement
{
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;

	/// <summary>
	/// Defines the target interrupt object.
	/// </summary>
	/// <remarks>It is a named and typed object with a documentation block.</remarks>
	public interface IIsa5TargetInterrupt : IAcfSymbolicElement, IAcfTypedElement
	{
		/// <summary>
		/// Gets or sets the interrupt number of the target interrupt.
		/// </summary>
		int Number
		{
			// Numbers identify interrupts on the target, and two interrupts with the same number
			// would be ambiguous.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the maximum length of the text messages of the interrupt.
		/// </summary>
		int StringSize
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the container (target) of this interrupt.
		/// </summary>
		IIsa5Target Target
		{
			// This is a back reference to the owning target and should match the target whose
			// Interrupts collection holds this item.
			get;
			set;
		}
	}
}

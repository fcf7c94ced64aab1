namespace ZalveLia.Acf.Control.Imperative.Ld
{
	/// <summary>
	/// Values are implicit ordinals starting at zero; reordering changes every stored and converted
	/// value.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(ZalveLia.Acf.ComponentModel.AcfCoilModifierEnumConverter))]
	public enum AcfCoilModifier : int
	{
		Coil,
		NegatedCoil,
		SetCoil,
		ResetCoil,
		PositiveTransitionSensingCoil,
		NegativeTransitionSensingCoil,
		// The pulse coil ("OTP") of 068's ladder text (next free value).
		Pulse
	}

	/// <summary>
	/// A coil is both an assignment and a power-flow binary.
	/// </summary>
	public interface IAcfCoil : IAcfAssign, IAcfBinary
	{
		AcfCoilModifier Modifier
		{
			get;
			set;
		}
	}
}

/*
 * A ladder contact whose settable modifier picks one of four contact kinds; the enum uses a
 * component-model type converter.
 */
namespace ZalveLia.Acf.Control.Imperative.Ld
{
	/// <summary>
	/// The values are implicit, running from 0 to 3 in declaration order, so inserting a member
	/// shifts the number of every member after it.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(ZalveLia.Acf.ComponentModel.AcfContactModifierEnumConverter))]
	public enum AcfContactModifier : int
	{
		OpenedContact,
		ClosedContact,
		PositiveTransitionSensingContact,
		NegativeTransitionSensingContact
	}

	public interface IAcfContact : IAcfBinary
	{
		AcfContactModifier Modifier
		{
			get;
			set;
		}
	}
}

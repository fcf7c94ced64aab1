/*
 * Enumerations for drive settings: motor control modes, speed units (Hz or RPM), and direction
 * modes.
 */
namespace PF755ProfileWizard
{
	public enum MotorControlTypes
	{
		InductionV_per_Hz,
		Induction_SV,
		Induction_Econ,
		Induction_FV,
		PMV_per_Hz,
		PM_SV,
		PM_FV,
		SyncRelV_per_Hz,
		SyncRel_SV
	}

	public enum SpeedUnitsTypes
	{
		Hz,
		RPM
	}

	public enum DirectionModeTypes
	{
		Unipolar,
		Bipolar,
		ReverseDisable
	}
}

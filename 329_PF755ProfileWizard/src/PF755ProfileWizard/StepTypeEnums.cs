using System;

namespace PF755ProfileWizard
{
	public enum StepTypeEnums
	{
		Speed,
		Position_Abs,
		Position_Incr,
		/// <summary>Not a type of the drive's list (P1230 takes 0-2): the value that the
		/// profile wizard's InitializeValues compares a step's type with.</summary>
		Positioning
	}

	public enum StepActionEnums
	{
		End,
		Step_To_Next,
		Psn_Blend,
		Time_Blend,
		Param_Blend,
		DigIn_Blend,
		Wait_DigIn
	}

	/// <summary>
	/// First and Last mark the range of parameters; StepType shares the value 0 with First.
	/// </summary>
	public enum StepParamEnums
	{
		First = 0,
		StepType = 0,
		Velocity,
		AccelTime,
		DecelTime,
		Value,
		Dwell,
		Batch,
		Next,
		Action,
		Dig_In,
		Last = 9
	}
}

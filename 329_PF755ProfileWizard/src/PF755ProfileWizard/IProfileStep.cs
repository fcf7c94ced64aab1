namespace PF755ProfileWizard
{
	/// <summary>
	/// What VelPosCalculator reads of the step whose curves it builds. This wizard's steps give it,
	/// and so do the steps of other drives' profile wizards that graph their steps the same way.
	/// </summary>
	public interface IProfileStep
	{
		StepTypeEnums StepType { get; }
		StepActionEnums StepAction { get; }
		double Velocity { get; }
		double Value_Graph { get; }
		double AccelTime_Graph { get; }
		double DecelTime_Graph { get; }
		double Dwell_Graph { get; }
		double EndVelocity { get; }
		IProfileStep PrevStep { get; }
		double VelocityToGraph(double velocity);
	}

	/// <summary>What VelPosCalculator reads of the profile as a whole.</summary>
	public interface IProfileSteps
	{
		double MaxSpeed { get; }
		int EncoderPPR { get; }
		int CountsPerUnit { get; }
		SpeedUnitsTypes SpeedUnits { get; }
	}

	public sealed partial class StepInfo : IProfileStep
	{
		IProfileStep IProfileStep.PrevStep
		{
			get { return PrevStep; }
		}

		double IProfileStep.VelocityToGraph(double velocity)
		{
			return VelocityToGraph(velocity);
		}
	}
}

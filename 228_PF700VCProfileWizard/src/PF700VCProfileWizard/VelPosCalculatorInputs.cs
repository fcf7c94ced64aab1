namespace PF700VCProfileWizard
{
    /// <summary>
    /// The step as the velocity and position calculator of the PowerFlex 755 profile wizard reads
    /// it. The two encoder position types move to their value and stop there before the next step
    /// (an absolute move to zero, too); every other type, the encoder blend included, keeps its
    /// speed at the end as that calculator's speed steps do.
    /// </summary>
    public sealed partial class StepInfo : PF755ProfileWizard.IProfileStep
    {
        PF755ProfileWizard.StepTypeEnums PF755ProfileWizard.IProfileStep.StepType
        {
            get
            {
                switch (StepType)
                {
                    case StepTypeEnums.Pos_EncoderAbs:
                        return PF755ProfileWizard.StepTypeEnums.Position_Abs;
                    case StepTypeEnums.Pos_EncoderIncr:
                        return PF755ProfileWizard.StepTypeEnums.Position_Incr;
                    default:
                        return PF755ProfileWizard.StepTypeEnums.Speed;
                }
            }
        }

        PF755ProfileWizard.StepActionEnums PF755ProfileWizard.IProfileStep.StepAction
        {
            get { return PF755ProfileWizard.StepActionEnums.Step_To_Next; }
        }

        PF755ProfileWizard.IProfileStep PF755ProfileWizard.IProfileStep.PrevStep
        {
            get { return PrevStep; }
        }

        double PF755ProfileWizard.IProfileStep.VelocityToGraph(double velocity)
        {
            return VelocityToGraph(velocity);
        }
    }

    public partial class AllStepsInformation : PF755ProfileWizard.IProfileSteps
    {
        // Both enums are Hz, RPM.
        PF755ProfileWizard.SpeedUnitsTypes PF755ProfileWizard.IProfileSteps.SpeedUnits
        {
            get { return (PF755ProfileWizard.SpeedUnitsTypes)SpeedUnits; }
        }
    }
}

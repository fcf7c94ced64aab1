namespace PFDCStartupWizard
{
    /// <summary>
    /// The choices of the speed feedback device parameter (414), as the direction test reads and
    /// writes them. The values match PFDCStartupWizard.FeedbackDeviceTypes.
    /// </summary>
    public enum FeedbackSelect_Table4 : int
    {
        EncoderA = 1,
        DCTach = 2,
        Armature = 3
    }
}

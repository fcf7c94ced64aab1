namespace NORSAREX.Enums
{
    /// <summary>Help topics of the light-curtain views.</summary>
    public enum HelpEnum
    {
        DeviceManager,
        DeviceWorkspace,
        CaptionToolbar,
        Diagnose,
        HardWareConfiguration,
        DipSwitchConfiguration,
        InformationConfiguration,
        LightCurtainSafety,
        RevisionSelector,
        UsbConfiguration
    }
}

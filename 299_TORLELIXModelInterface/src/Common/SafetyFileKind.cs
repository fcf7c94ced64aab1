namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Members after IOConfig number on from 1, so LEDConfig is 4. Inserting a member in the middle
    /// shifts every value after it.
    /// </summary>
    public enum SafetyFileKind : byte
    {
        IOConfig = 0x01,
        ApplicationConfigPart1,
        ApplicationConfigPart2,
        LEDConfig,
        PlugInConfig,
        VerficationConfig,
        // No file gives the device's byte for the processor module file; the next free value is taken.
        ProcessorModule,
    }
}

namespace NORSAREX.Enums
{
    /// <summary>Features a CIP configuration object offers.</summary>
    public enum CIPFeatureEnum
    {
        File,
        StructureIdentification,
        CascadingPlugIn,
        OnBoardIO
    }
}

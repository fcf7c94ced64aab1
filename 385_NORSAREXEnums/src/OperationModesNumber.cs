namespace NORSAREX.Enums
{
    /// <summary>Operation mode slot of a device configuration.</summary>
    public enum OperationModesNumber
    {
        NotUsed,
        First,
        One
    }
}

namespace SELDALOR.Micro800.Motion
{
    /// <summary>
    /// A motion axis as both kinds name it: the PTO axis of CIPMotion and the feedback axis
    /// (FBAxisBase).
    /// </summary>
    public interface IAxisBase
    {
        string Name { get; }

        ushort LogicalAxisId { get; }
    }
}

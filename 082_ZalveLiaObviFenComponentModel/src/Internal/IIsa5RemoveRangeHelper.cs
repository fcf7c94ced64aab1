namespace ZalveLia.ObviFen.Internal
{
    /// <summary>
    /// A collection that removes a run of items at once (Isa5Collection).
    /// </summary>
    public interface IIsa5RemoveRangeHelper
    {
        void RemoveRange(int startIndex, int count);
    }
}

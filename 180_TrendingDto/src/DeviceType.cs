namespace Trending.Dto
{
    /// <summary>
    /// None is the default value of 0.
    /// </summary>
    public enum DeviceType
    {
        None,
        Drive,
        Micro800
    }
}

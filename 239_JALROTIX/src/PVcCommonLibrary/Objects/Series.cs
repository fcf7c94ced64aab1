namespace JALROTIX.PVcCommonLibrary.Objects
{
    /// <summary>
    /// Application series, as the global data service's GetCurrentApplicationSeries answers it.
    /// Series_Current (0) is the series taken where no project tells otherwise, the value that
    /// the bridge and the colour picker also fall back to.
    /// </summary>
    public enum Series
    {
        Series_Current = 0
    }
}

namespace JALROTIX.CommonLibrary.Runtime.SystemInfo
{
    /// <summary>
    /// Terminal families by the number that Platform.Series gives them (PlatformList): SLC is
    /// the 2711C family, series 0, whose versions show the minor number as it is; the 2711R
    /// family, series 1, pads it to three digits.
    /// </summary>
    public static class PlatformSeriesEnum
    {
        public const int SLC = 0;

        /// <summary>The PanelView 800 terminals, the 2711R family.</summary>
        public const int PV800 = 1;
    }
}

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Defines the languages (cultures) supported by CCW.
    /// </summary>
    public enum CCWCultures
    {
        /// <summary>
        /// Values are Windows LCIDs, so they can be compared with CultureInfo.LCID.
        /// </summary>
        deDE = 0x0407,
        enUS = 0x0409,
        frFR = 0x040C,
        itIT = 0x0410,
        zhCN = 0x0804,
        esES = 0x0C0A,
        ptBR = 0x0416,
    }
}

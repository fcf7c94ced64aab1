/*
 * Install levels as bit flags; All is Lite | Full, which is numerically 3.
 */
namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    public enum ClientLevelFlags
    {
        Lite = 0x01,
        Full = 0x02,

        All = Lite | Full
    }
}

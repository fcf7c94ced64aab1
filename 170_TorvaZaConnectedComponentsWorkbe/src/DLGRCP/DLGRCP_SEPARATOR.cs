/*
 * Separator choices numbered 0 to 3, plus UNDEFINED at 255.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP
{
    public enum DLGRCP_SEPARATOR
    {
        SPACE = 0,
        TAB = 1,
        COMMA = 2,
        SEMI_COLON =3,
        UNDEFINED = 255
    }
}

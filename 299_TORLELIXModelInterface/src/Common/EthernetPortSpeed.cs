/*
 * Port speeds whose numeric values equal the speed figure, 10 and 100.
 */
namespace TORLELIX.ModelInterface.Common
{
    public enum EthernetPortSpeed
    {
        Speed_10 = 10,
        Speed_100 = 100,
    }
}

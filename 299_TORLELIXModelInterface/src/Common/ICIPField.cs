/*
 * A CIP element with a settable integer offset.
 */
namespace TORLELIX.ModelInterface.Common
{
    public interface ICIPField : ICIPElement
    {
        int Offset { get; set; }
    }
}

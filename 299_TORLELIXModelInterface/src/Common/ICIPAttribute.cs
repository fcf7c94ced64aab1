/*
 * A CIP element with a settable integer attribute ID.
 */
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ModelInterface.Common
{
    public interface ICIPAttribute : ICIPElement
    {
        int AttrID { get; set; }
    }
}

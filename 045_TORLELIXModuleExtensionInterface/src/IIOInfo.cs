/*
 * Holds the terminal number and first offset for one I/O direction.
 */
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ModuleExtensionInterface
{
    public interface IIOInfo
    {
        int TerminalNumber { get; set; }

        int FirstOffset { get; set; }
    }
}

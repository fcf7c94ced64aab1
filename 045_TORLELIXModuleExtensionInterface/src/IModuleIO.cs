/*
 * Pairs the usable input and usable output I/O info of a module.
 */
namespace TORLELIX.ModuleExtensionInterface
{
    public interface IModuleIO
    {
        IIOInfo UsableInputInfo { get; set; }

        IIOInfo UsableOutputInfo { get; set; }
    }
}

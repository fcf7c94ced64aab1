/*
 * The kinds of module a user manual entry targets, parsed by name from the ModuleType attribute;
 * Invalid is the default before parsing.
 */
namespace SELDALOR.MSP.PackageToolBase
{
    public enum ModuleType
    {
        Invalid,
        Expansion,
        PlugIn,
    }
}

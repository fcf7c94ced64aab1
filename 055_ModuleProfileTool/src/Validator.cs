/*
 * Defines the module kinds that select the image and icon heights.
 */
namespace ModuleProfileTool
{
    public partial class Validator
    {
        // The type of module
        public enum ModuleType
        {
            ExpansionModule = 0,
            PluginModule = 1,
        }
    }
}

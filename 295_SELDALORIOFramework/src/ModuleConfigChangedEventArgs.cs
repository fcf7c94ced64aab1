/*
 * Module-selection event data reused to signal a configuration change.
 */
namespace SELDALOR.IOFramework
{
    using SELDALOR.DataAccessor;
    public class ModuleConfigChangedEventArgs : ModuleSelectedEventArgs
    {
        public ModuleConfigChangedEventArgs(IIOModule module)
            : base(module) { }
    }
}

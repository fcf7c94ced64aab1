/*
 * Module-selection event data reused to signal a revision change, with no values added.
 */
namespace SELDALOR.IOFramework
{
    using SELDALOR.DataAccessor;
    public class ModuleRevisionChangedEventArgs : ModuleSelectedEventArgs
    {
        public ModuleRevisionChangedEventArgs(IIOModule module)
            : base(module)
        { }
    }
}

/*
 * Event data for a deleted module, adding its module ID; the ID stays 0 when the module is null.
 */
namespace SELDALOR.IOFramework
{
    public class ModuleDeletedEventArgs : IOFrameworkEventArgs
    {
        public byte ModuleID
        {
            get; 
            private set;
        }
        public ModuleDeletedEventArgs(IIOModule module)
            : base(module)
        {
            if (module != null)
            {
                this.ModuleID = module.ModuleID;
            }
        }
    }
}

/*
 * Revision-change event data: NewRevision is the new value, while inherited Revision keeps the
 * module's revision at construction.
 */
namespace SELDALOR.IOFramework
{
    using SELDALOR.DataAccessor;
    public class ModuleRevChangedEventArgs : IOFrameworkEventArgs
    {
        public ushort NewRevision { get; private set; }


        public ModuleRevChangedEventArgs(IIOModule module, ushort newRevsion)
            : base(module)
        {
            this.NewRevision = newRevsion;
        }
    }
}

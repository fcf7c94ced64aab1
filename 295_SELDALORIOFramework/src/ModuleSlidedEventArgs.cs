/*
 * Module event data with two bytes, Src and Des, added to the base module snapshot and stored as
 * given with no range check.
 */
namespace SELDALOR.IOFramework
{
    using SELDALOR.DataAccessor;
    public class ModuleSlidedEventArgs : IOFrameworkEventArgs
    {
        public byte Src
        {
            get; private set;
        }
        public byte Des
        {
            get; private set;
        }

        public ModuleSlidedEventArgs(IIOModule module, byte src, byte des)
            : base(module)
        {
            this.Src = src;
            this.Des = des;
        }
    }
}

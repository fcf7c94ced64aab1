using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Represents the information for a network.
    /// </summary>
    public class AcfNetworkInfo : AcfSymbolicElement, IAcfNetworkInfo
    {
        /// <summary>
        /// When overridden in a derived class, gets the name of the element.
        /// </summary>
        protected override string GetNameCore()
        {
            return this.name;
        }

        /// <summary>
        /// When overridden in a derived class, sets the name of the element.
        /// </summary>
        protected override void SetNameCore(string newName)
        {
            this.name = newName;
        }

        /// <summary>
        /// The name starts empty, not null. SetNameCore stores any value it is given, null
        /// included.
        /// </summary>
        private string name = string.Empty;
    }
}

/*
 * Holds the catalog flag NoCopyCats. Its setter fails once the object is frozen, and CloneUnfrozen
 * copies the flag into a new writable instance.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    public class ConfigCatalogData : FreezableBase
    {
        private bool m_noCopyCats;

        public bool NoCopyCats
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_noCopyCats; }
            set
            {
                this.FailIfImmutable();
                m_noCopyCats = value;
            }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new ConfigCatalogData
            {
                NoCopyCats = NoCopyCats
            };
        }
    }
}

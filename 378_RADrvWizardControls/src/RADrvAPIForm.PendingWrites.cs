using System.Collections.Generic;
using ZenmeTro;

namespace RADrvWizardControls
{
    public partial class RADrvAPIForm
    {
        /// <summary>The cached parameters that hold a value not written yet, by parameter.</summary>
        public Dictionary<ParameterID, CachedParameter> PendingCachedParameterWrites
        {
            get
            {
                Dictionary<ParameterID, CachedParameter> pending = new Dictionary<ParameterID, CachedParameter>();
                foreach (CachedParameter cp in cache.Values)
                    if (cp.IsChanged) pending[cp.ParameterID] = cp;
                return pending;
            }
        }
    }
}

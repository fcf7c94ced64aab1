/*
 * Holds a ParameterID together with its full and offline parameter info structures.
 */
using ZenmeTro;

namespace PelreVo {
    internal class ParamData {
        public ParameterID Parameter { get; set; }
        public structFullParameterInfo Info { get; set; }
        public structFullParameterOfflineInfo OfflineInfo { get; set; }
    }
} // end of namespace PelreVo

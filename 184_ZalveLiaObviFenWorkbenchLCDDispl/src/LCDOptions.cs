/*
 * Exposes display toggles through one shared static Instance. Each property reads a named boolean
 * setting through GetBoolValue, with true as the second argument, on every access.
 */
using ZalveLia.DotNet.Util;
namespace ZalveLia.ObviFen.Workbench.LCDDisplay {
    public class LCDOptions : BaseConfigSettings{
        public static LCDOptions Instance = new LCDOptions();

        public bool ShowMenuInView{ get { return GetBoolValue("ShowMenuInView", true); } }
        public bool ShowAliasColumn{ get { return GetBoolValue("ShowAliasColumn", true); } }
        public bool ShowCommentColumn{ get { return GetBoolValue("ShowCommentColumn", true); } }
        public bool ShowFilterButton{ get { return GetBoolValue("ShowFilterButton", true); } }
    }
}

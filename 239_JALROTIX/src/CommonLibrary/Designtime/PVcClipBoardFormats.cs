/*
 * Holds four string names for custom clipboard formats covering screens, external tags, memory
 * tags and alarm lists, as static fields without readonly.
 */
namespace JALROTIX.CommonLibrary.Designtime
{
    public static class PVcClipBoardFormats
    {
        public static string PVC_CBF_SCREEN_FORMAT = "PVc_Screen_ClipboardFormat";
        public static string PVC_CBF_EXTERNAL_TAG_FORMAT = "PVc_ExtTag_ClipboardFormat";
        public static string PVC_CBF_MEMORY_TAG_FORMAT = "PVc_MemTag_ClipboardFormat";
        public static string PVC_CBF_ALARM_LIST_FORMAT = "PVc_AlarmList_ClipboardFormat";
    }
}

/*
 * Bundles a Device reference with integer position and size fields, all public and starting at
 * null or zero.
 */
namespace JALROTIX.PVcScreenEditorPackage
{
    public class DeviceClipboardBlob
    {
        public JALROTIX.CommonLibrary.Runtime.Device m_clipboardDevice = null;
        public int m_LastPastedX = 0;
        public int m_LastPastedY = 0;
        public int m_Width = 0;
        public int m_Height = 0;
    }
}

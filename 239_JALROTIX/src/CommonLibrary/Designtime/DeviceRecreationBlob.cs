/*
 * Groups a Device with a data string and a z-order index as three public fields, with no behavior.
 */
namespace JALROTIX.CommonLibrary.Designtime
{
    using JALROTIX.CommonLibrary.Runtime;

    public class DeviceRecreationBlob
    {
        public Device m_DeletedDevice;
        public string m_DeviceData;
        public int m_ZIndex;
    }
}

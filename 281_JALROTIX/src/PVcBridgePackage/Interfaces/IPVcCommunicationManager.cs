/*
 * Declares a COM-visible contract that exchanges the communication setting as a single string. It
 * can also reload the last saved setting.
 */
using System.Runtime.InteropServices;


namespace PVcBridgePackage.Interfaces
{
    [ComVisibleAttribute(true),
        Guid("EA2124B3-B9CC-4360-9A59-E3ED3600FA6C")]
    public interface IPVcCommunicationManager
    {

        bool LoadLastSavedCommunicationSetting();

        bool GetCommunicationSetting(out string setting);


        bool SetCommunicationSetting(string setting);


    }
}

/*
 * Declares a COM-visible contract for application settings in groups: designtime, runtime, FTP and
 * email. Each group can be read as a whole object or changed one named property at a time. A
 * generic pair covers other settings types.
 */
using System.Runtime.InteropServices;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;

namespace PVcBridgePackage.Interfaces
{
    [ComVisibleAttribute(true), 
    Guid("D3A5CE49-04A6-4945-B131-72B0A8E53704")]
    public interface IPVcSettingsManager
    {

        bool GetDesigntimeProperties(ref DesigntimeSettings designtimeSettings);

        bool GetRuntimeProperties(ref ApplicationConfigService appConfigService);
        
        bool SetDesigntimeProperty(string propName, object propValue);

        bool SetRuntimeProperty(string propName, object propValue);

        void GetRuntimeProperty(string propName, out object propValue);

        bool GetFTPProperties(ref FTPSettings ftpSettings);

        bool SetFTPProperty(string propName, object propValue);

        bool GetFTPProperty(string propName, out object propValue);


        bool GetEmailProperties(ref EmailSettings emailSettings);

        bool SetEmailProperty(string propName, object propValue);
        /// <summary>
        /// Here the whole settings object of type T is passed by ref, so T is inferred from the
        /// argument.
        /// </summary>
        bool GetSettingProperties<T>(ref T t);
        /// <summary>
        /// T appears in no parameter, so callers must state it explicitly.
        /// </summary>
        bool SetSettingProperties<T>(string propName, object propValue);

        bool GetEmailProperty(string propertyName, out object value);
        /// <summary>
        /// This overload differs from GetSettingProperties at 882 by its name and out parameters.
        /// Here T must be stated explicitly.
        /// </summary>
        bool GetSettingProperties<T>(string propName, out object propValue);
    }
}

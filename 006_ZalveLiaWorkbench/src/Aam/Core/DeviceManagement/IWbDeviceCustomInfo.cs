/*
 * Exposes device custom information as a string-to-string dictionary, plus a lookup of a single
 * value by key.
 */
namespace ZalveLia.Workbench.Aam.Core.DeviceManagement {
    using System.Collections;
    using System.Collections.Generic;
    
    
    public interface IWbDeviceCustomInfo {
        
        IDictionary<string, string> DeviceCustomInfos {
            get;
        }

        string GetDeviceCustomInfoValue(string customInfoKey);
    }
}

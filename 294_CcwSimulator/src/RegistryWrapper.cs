/*
 * Thin pass-through to the registry: keys are opened and created under HKEY_CURRENT_USER, and
 * values are read and written on whatever key is passed in. RegistryManager reaches the registry
 * only through this interface.
 */
using Microsoft.Win32;

namespace Ccw.Simulator
{
    /// <summary>
    /// RegistryWrapper class
    /// </summary>
    public class RegistryWrapper : Interface.IRegistryWrapper
    {
        public object GetRegKeyValue(RegistryKey key, string name)
        {
            return key.GetValue(name);
        }

        public RegistryKey OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck)
        {
            return Registry.CurrentUser.OpenSubKey(name, permissionCheck);
        }

        public RegistryKey CreateSubKey(string subkey)
        {
            return Registry.CurrentUser.CreateSubKey(subkey);
        }

        public void SetValue(RegistryKey key, string name, object value)
        {
            key.SetValue(name, value);
        }
    }
}

/*
 * Wraps Microsoft.Win32 registry access: reading a named value from a key, opening or creating a
 * subkey, and writing a value.
 */
using Microsoft.Win32;

namespace Ccw.Simulator.Interface
{
	public interface IRegistryWrapper
	{
		/// <summary>
		/// Returns object, so callers must cast the value to the type they expect.
		/// </summary>
		object GetRegKeyValue(RegistryKey key, string name);

		RegistryKey OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck);

		RegistryKey CreateSubKey(string subkey);

		void SetValue(RegistryKey key, string name, object value);
	}
}

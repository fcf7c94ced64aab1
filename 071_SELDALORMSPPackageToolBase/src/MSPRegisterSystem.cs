/*
 * Reads a named value from a subkey under HKEY_LOCAL_MACHINE, returning null when either argument
 * is blank or the subkey cannot be opened.
 */
using Microsoft.Win32;

namespace SELDALOR.MSP.PackageToolBase
{
    public class MSPRegisterSystem:IMSPRegisterSystem
    {
        public object GetLocalMachinekeyValue(string subKey, string keyName)
        {
            if (string.IsNullOrWhiteSpace(subKey) || string.IsNullOrWhiteSpace(keyName))
            {
                return null;
            }

            // The false argument opens the subkey read-only.
            RegistryKey candidateKey = Registry.LocalMachine.OpenSubKey(subKey, false);
            if (candidateKey == null)
            {
                return null;
            }

            // A value that is missing from an existing subkey returns the default boxed integer 0,
            // not null, so callers should test the type of the result.
            return candidateKey.GetValue(keyName,0);
        }
    }
}

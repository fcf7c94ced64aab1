using System.Security.Cryptography;
using Microsoft.Win32;

namespace JALROTIX.CommonLibrary.Utility
{
    /// <summary>
    /// Settings kept for the user between sessions.
    /// </summary>
    public static partial class ApplicationSettingUtil
    {
        private const string AuthenticationKey = @"Software\JALROTIX\PVc\Authentication";

        /// <summary>
        /// The pass key that the last successful logon to a terminal sent, for the download that
        /// follows it.
        /// </summary>
        public static byte[] OTP_Passkey { get; set; }

        /// <summary>
        /// Remembers the pass key of the terminal at a communication path, protected for the
        /// current user.
        /// </summary>
        public static void SaveAuthenticationInfo(string path, byte[] passkey)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AuthenticationKey))
            {
                key.SetValue(path, ProtectedData.Protect(passkey, null, DataProtectionScope.CurrentUser), RegistryValueKind.Binary);
            }
        }

        /// <summary>
        /// The pass key remembered for a communication path, or null.
        /// </summary>
        public static byte[] GetAuthenticationInfo(string path)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AuthenticationKey))
            {
                byte[] data = key == null ? null : key.GetValue(path) as byte[];
                return data == null ? null : ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
            }
        }

        /// <summary>
        /// Forgets the pass key of a communication path; a null path forgets all of them.
        /// </summary>
        public static void DelAuthenticationInfo(string path)
        {
            if (path == null)
            {
                Registry.CurrentUser.DeleteSubKeyTree(AuthenticationKey, false);
                return;
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AuthenticationKey, true))
            {
                if (key != null)
                {
                    key.DeleteValue(path, false);
                }
            }
        }
    }
}

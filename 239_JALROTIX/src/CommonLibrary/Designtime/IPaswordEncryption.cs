using System.Security;

namespace JALROTIX.CommonLibrary.Designtime
{
    /// <summary>
    /// Provides methods for encrypting plain text password.
    /// </summary>
    public interface IPaswordEncryption
    {
        /// <summary>
        /// Encrypts the password.
        /// </summary>
        /// <param name="plainText">The plain text.</param>
        /// <returns></returns>
        string Encrypt(SecureString plainText);

    }
}

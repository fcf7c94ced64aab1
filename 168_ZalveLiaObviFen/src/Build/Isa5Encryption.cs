/*
 * Adapts the Isa5PasswordEncryption file routines to IAcfEncryption, using a password fixed at
 * construction. Decrypt returns whatever path DecryptFile writes into its ref argument; that
 * variable starts as an empty string, which is returned if it is left unset.
 */
namespace ZalveLia.ObviFen.Build
{
    using ZalveLia.Acf.DataImport;
    using ZalveLia.ObviFen.Legacy;

    public class Isa5Encryption : IAcfEncryption
    {
        #region Private Fields

        private readonly string _password;

        #endregion

        #region Constructors

        public Isa5Encryption(string password)
        {
            this._password = password;
        }

        #endregion

        #region IAcfEncryption Implementations

        public string Decrypt(string fileName)
        {
            string decryptedPath = string.Empty;
            Isa5PasswordEncryption.DecryptFile(fileName, this._password, ref decryptedPath);
            return decryptedPath;
        }

        public void Encrypt(string fileName)
        {
            Isa5PasswordEncryption.EncryptFile(fileName, this._password);
        }

        #endregion
    }
}

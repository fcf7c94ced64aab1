/*
 * Hands out the password encryption, a new EmailPasswordEncryption on every call.
 */
namespace JALROTIX.CommonLibrary.Designtime
{
    public class PaswordEncryptionFactory
    {
        public static IPaswordEncryption GetPaswordEncryption()
        {
            return new EmailPasswordEncryption();
        }
    }
}

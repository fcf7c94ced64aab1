namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    /// Encrypts a project file in place and reads it back decrypted.
    /// </summary>
    public interface IAcfEncryption
    {
        void Encrypt(string fileName);

        string Decrypt(string fileName);
    }
}

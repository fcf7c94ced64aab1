namespace ZalveLia.ObviFen.Internal.Control
{
    /// <summary>
    /// Tells whether a name is a reserved word of an editor, so that validation can refuse it as a name.
    /// </summary>
    public interface IIsa5ReservedWordVerifierForValidation
    {
        bool VerifyIfReservedWord(string nameToVerify);
    }
}

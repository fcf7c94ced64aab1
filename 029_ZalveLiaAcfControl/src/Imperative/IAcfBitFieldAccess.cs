namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// An access to one bit of a variable.
    /// </summary>
    public interface IAcfBitFieldAccess : IAcfVariableAccess
    {

    }
}

namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// A statement that chooses between alternatives (IF, CASE).
    /// </summary>
    public interface IAcfSelectionStatement : IAcfExpression
    {

    }
}

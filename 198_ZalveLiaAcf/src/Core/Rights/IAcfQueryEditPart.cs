namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// A part whose edits are subject to IAcfQueryEdit (source control and access rights).
    /// </summary>
    public interface IAcfQueryEditPart : IAcfPart
    {
    }
}

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// A part that supplies the data a build is made from.
    /// </summary>
    public interface IAcfBuildDataSourceProvider : IAcfPart
    {
    }
}

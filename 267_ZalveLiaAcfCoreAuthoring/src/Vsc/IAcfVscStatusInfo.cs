using System.IO;

namespace ZalveLia.Acf.Core.Authoring.Vsc
{
    /// <summary>
    /// The source-control status of a file.
    /// </summary>
    public interface IAcfVscStatusInfo : IAcfPart
    {
        FileInfo File { get; }

        AcfElementStatus Status { get; }
    }
}

using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Service type under which the shell registers the feature matrix.
    /// </summary>
    [Guid("8f1c2a4e-6b7d-4c3a-9e21-3d5f7a9b0c14")]
    public interface SAcfFeatureMatrix : IAcfFeatureMatrix
    {
    }
}

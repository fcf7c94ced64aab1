using System;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    /// Port de acesso para as opções de escrita na solução do projeto.
    /// </summary>
    public interface IAcfFileSystemPort
    {
        /// <summary>
        /// Service provider of the hosting Visual Studio shell.
        /// </summary>
        IServiceProvider Provider { get; }
        IAcfSolution Solution { get; }
        /// <summary>
        /// Each project has its own extended info, stored in its own XML definition.
        /// </summary>
        IAcfExtendedProjectInfo GetProjectInfo(IAcfCamProject project);
    }
}

/*
 * Describes a project with save and dirty-check events, module extensions found by Guid, tree node
 * lookup and its CAM project.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfProject : IAcfSymbolicElement, IAcfNamedPart, IAcfDependencyCollectionProvider, IAcfProjectCollectionProvider
    {
        event Action<IAcfProject> ProjectSaved;

        /// <summary>
        /// With several handlers, a plain invoke of this Func event returns only the last handler's
        /// answer.
        /// </summary>
        event Func<IAcfProject, bool> ProjectIsDirty;

        IAcfProjectExtension GetModuleExtension(Guid guid);

        IAcfCamProject CamProject { get; }

        IAcfTreeNode FindTreeNode(IAcfElement element);

        IAcfPart Hierarchy { get; }

        string ProjectFile { get; }

        string ProjectFolder { get; }

        Guid UniqueProjectID { get;  }
    }
}

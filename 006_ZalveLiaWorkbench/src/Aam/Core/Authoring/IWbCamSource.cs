/*
 * Adds a CamProjectType, a System.Type, to the Guid identity that IWbSource supplies.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System;


    public interface IWbCamSource : IWbSource {
        Type CamProjectType { get; }
    }
}

/*
 * Describes a group that also provides binding variables and carries settable network information.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5ExportedBindingGroup : IIsa5Group, IIsa5BindingVariableCollectionProvider
    {
        IIsa5NetworkInfo NetworkInfo { get; set; }

        /// <summary>
        /// NetworkName is read-only, while NetworkInfo above can be set.
        /// </summary>
        string NetworkName { get; }

        bool IsFor61499 { get; }
    }
}

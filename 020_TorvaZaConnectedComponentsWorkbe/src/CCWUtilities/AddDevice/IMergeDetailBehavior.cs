/*
 * Hook that lets a caller change the catalog XML root after it is loaded.
 */
using System.Xml;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.AddDevice
{
    public interface IMergeDetailBehavior
    {
        void MergeDetailInfo(XmlElement element);
    }
}

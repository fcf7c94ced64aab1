/*
 * Extends core port arguments with an append flag and a filter callback that accepts or rejects
 * content by sender and category.
 */
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.Acf.Internal.Core.DistributedComponents
{
    public delegate bool AcfCorePortFilter(object sender, string category);

    public interface IAcfCorePortArguments2 : IAcfCorePortArguments
    {
        bool IsAppend { get; set; }
        AcfCorePortFilter ContentFilterCallback { get; set; }
    }
}

/*
 * Reads and writes a group's expanded flag for a given block info object.
 */
namespace ZalveLia.Workbench.Controls.BlockSelector
{
    public interface IWbBlockInfoContext
    {
        bool GetGroupIsExpanded(object blockInfo);
        void SetGroupIsExpanded(object blockInfo, bool value);
    }
}

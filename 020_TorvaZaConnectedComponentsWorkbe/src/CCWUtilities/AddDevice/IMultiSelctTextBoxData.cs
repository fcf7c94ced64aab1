/*
 * Contract for items shown by their text in a multi-select text box.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.AddDevice
{
    public interface IMultiSelctTextBoxData
    {
        string DisplayText{get;set;}
    }
}

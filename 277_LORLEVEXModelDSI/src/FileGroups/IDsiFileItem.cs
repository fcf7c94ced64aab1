/*
 * A file group item that also holds its groups, sorted by ushort key.
 */
namespace LORLEVEX.Model.DSI.FileGroups
{
    using LORLEVEX.Utilities;

    public interface IDsiFileItem: IDpiFileGroupItem
    {        
        ReadOnlySortedList<ushort, IDsiGroupItem> Groups { get; }
    }
}

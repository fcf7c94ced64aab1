/*
 * A group within a file, carrying its writable name, custom element list and owning file.
 */
namespace LORLEVEX.Model.DSI.FileGroups
{
    using LORLEVEX.Utilities;

    public interface IDsiGroupItem: IDpiFileGroupItem
    {
        IDsiGroupName GroupName { get; }

        IDsiGroupElements CustomElements { get; }

        IDsiFileItem File { get; }
    }
}

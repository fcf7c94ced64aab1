/*
 * Creates the reader-writers that load and save a group's name and its element numbers, each bound
 * to its owning value object.
 */
namespace LORLEVEX.Model.DSI.FileGroups
{
    public interface IFileGroupsLiveAdapterFactory
    {
        Core.IWritable<string> GetNameReaderWriter(IDsiGroupName owner);

        Core.IWritable<System.Collections.ObjectModel.ReadOnlyCollection<System.UInt16>> GetElementsReaderWriter(IDsiGroupElements owner);
    }
}

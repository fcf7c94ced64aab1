/*
 * Hands out DPI-based live reader/writers for a group's name and elements, each bound to its owner
 * and the connection of the owner's manager.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.FileGroups;

namespace LORLEVEX.Model.DSI.FileGroups
{
internal class FileGroupsDpiLiveAdapterFactory : IFileGroupsLiveAdapterFactory
{
	public IWritable<string> GetNameReaderWriter(IDsiGroupName owner)
	{
		return new NameDpiAdapter(owner, owner.Manager.Connection);
	}

	public IWritable<System.Collections.ObjectModel.ReadOnlyCollection<ushort>> GetElementsReaderWriter(IDsiGroupElements owner)
	{
		return new ElementsDpiAdapter(owner, owner.Manager.Connection);
	}
}
}

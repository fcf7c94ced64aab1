/*
 * A parameter item with string values keyed by byte, offered both as a read-only dictionary and as
 * a read-only list.
 */
using System.Collections.ObjectModel;

namespace LORLEVEX.Model.DSI.Parameters
{
    public interface IDsiParameterItemEnum : IDsiParameterItem
    {
        ReadOnlyDictionary<byte, string> EnumValues { get; }
        ReadOnlyCollection<System.Collections.Generic.KeyValuePair<byte, string>> EnumList { get; }
    }
}

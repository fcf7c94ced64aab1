/*
 * A composite data type whose members are reached by name or by index to get or set values and
 * items, and mapped back to an index.
 */
namespace TORLELIX.ModelInterface.Common
{
    public interface ICIPComposeDataType : ICIPDataType
    {
        string GetValue(string name);       
        string GetValue(uint index);

        void SetValue(string name, string value);
        void SetValue(uint index, string value);

        ICIPDataType GetItem(uint index);
        ICIPDataType GetItem(string name);

        uint GetItemIndex(ICIPDataType item);
    }
}

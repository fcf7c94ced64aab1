/*
 * Supplies one shared HexTypeConverter instance as the converter for whatever this descriptor
 * describes.
 */
using System.ComponentModel;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    public class HexTypeDescriptor : CustomTypeDescriptor
    {
        HexTypeConverter m_Converter = new HexTypeConverter();
        public override TypeConverter GetConverter()
        {
            return m_Converter;
        }
    }
}

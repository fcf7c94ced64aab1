/*
 * Attribute that turns a comma-separated list of hex bytes into a default config byte array for a
 * module class.
 */
namespace SELDALOR.IOFramework
{
    using System;
    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleDefaultConfigDataAttribute : Attribute
    {
        public Byte[] configData;
        public ModuleDefaultConfigDataAttribute(String data)
        {
            // A null or empty string gives an empty array.
            if (data != null && data.Length > 0)
            {
                String[] hexDatas = data.Split(',');
                if (hexDatas != null && hexDatas.Length > 0)
                {
                    configData = new Byte[hexDatas.Length];
                    for (Int32 i = 0; i < hexDatas.Length; i++)
                    {
                        String temp = hexDatas[i].Trim();
                        // The 0x prefix is optional and matched case-insensitively; for example
                        // "0x1F, 2a" gives bytes 0x1F and 0x2A.
                        if(temp.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                        {
                            temp = temp.Substring(2);
                        }
                        Byte value = 0;
                        // An entry that fails to parse, such as an empty one or "1FF", which
                        // overflows a byte, leaves 0 in its slot.
                        Byte.TryParse(temp, System.Globalization.NumberStyles.HexNumber, null, out value);
                        configData[i] = value;
                    }
                }
            }
            else
            {
                this.configData = new Byte[0];
            }
        }
    }
}

/*
 * Holds small value types used when identifying and configuring devices: a union that reads the
 * same 32 bits as unsigned, signed or floating point, a record of a port's identification codes
 * and revisions, and a pairing of a configuration code with its display text. PortIdentification
 * can be filled by hand or read from a DeviceAccess for one port, and its codes can then be used
 * to build schemas without a live device.
 */
using System;
using System.Runtime.InteropServices;
using ZenmeTro;

namespace PelreVo
{
    #region Interop Structures & Unions

    /// <summary>
    /// All three fields share offset 0, so writing one and reading another reinterprets the same
    /// four bytes; setting Float to 1.0f makes UInt32 read 0x3F800000.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Int32Float
    {
        [FieldOffset(0)]
        public UInt32 UInt32;
        [FieldOffset(0)]
        public Single Float;
        [FieldOffset(0)]
        public Int32 Int32;
    }

    #endregion

    #region Classes

    public class PortIdentification
    {
        public PortIdentification(int brandCode, int languageCode, int FamilyCode, int configCode, int customCode, int majorRev, int minorRev)
        {
            m_BrandCode = brandCode;
            m_LanguageCode = languageCode;
            m_FamilyCode = FamilyCode;
            m_ConfigCode = configCode;
            m_CustomCode = customCode;
            m_MajorRev = majorRev;
            m_MinorRev = minorRev;
        }

        public PortIdentification(DeviceAccess deviceAccess, int port)
        {
            // Receives the product revision text, which is not kept.
            String temp;
            // The reads run in this order and the || stops at the first call returning nonzero; on
            // any failure every field, including those already read, is reset to -1, so -1 in all
            // fields marks a port that could not be read. The language code is the only one read
            // without a port.
            if (deviceAccess.GetBrandCode(port, out m_BrandCode) != 0 ||
                deviceAccess.GetLanguageCode(out m_LanguageCode) != 0 ||
                deviceAccess.GetFamilyCode(port, out m_FamilyCode) != 0 ||
                deviceAccess.GetConfigCode(port, out m_ConfigCode) != 0 ||
                deviceAccess.GetCustomCode(port, out m_CustomCode) != 0 ||
                deviceAccess.GetProductRev(port, out m_MajorRev, out m_MinorRev, out temp) != 0)
            {
                m_BrandCode = -1;
                m_LanguageCode = -1;
                m_FamilyCode = -1;
                m_ConfigCode = -1;
                m_CustomCode = -1;
                m_MajorRev = -1;
                m_MinorRev = -1;
            }
        }

        public int BrandCode { get { return m_BrandCode; } }
        public int LanguageCode { get { return m_LanguageCode; } }
        public int FamilyCode { get { return m_FamilyCode; } }
        public int ConfigCode { get { return m_ConfigCode; } }
        public int CustomCode { get { return m_CustomCode; } }
        public int MajorRev { get { return m_MajorRev; } }
        public int MinorRev { get { return m_MinorRev; } }

        private int m_BrandCode;
        private int m_LanguageCode;
        private int m_FamilyCode;
        private int m_ConfigCode;
        private int m_CustomCode;
        private int m_MajorRev;
        private int m_MinorRev;
    }

    public class ConfigCodeInfo
    {
        public ConfigCodeInfo(int code, String text)
        {
            m_code = code;
            m_text = text;
        }

        public int ConfigCode { get { return m_code; } }
        public String ConfigText { get { return m_text; } }

        private int m_code;
        private String m_text;
    }

    #endregion

}

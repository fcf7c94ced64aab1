/*
 * Static helpers that log and rethrow exceptions, pack and unpack a series revision word, format
 * 16-bit revisions as major and minor parts, and pick one module from a list of candidates.
 */
namespace SELDALOR.IOFramework
{
    using System;
    using SELDALOR.DataAccessor;
    using System.Collections.Generic;
    using log4net;
    using System.Reflection;
    
    public class Utilities
    {
        /// <summary>
        /// Revisions keep the major part in the high byte and the minor part in the low byte.
        /// </summary>
        private const UInt16 FormatRevScale = 0x100;

        private static ILog logger_ = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void ProcessException(Exception ex)
        {
            logger_.ErrorFormat("IOFramework Exception: {0}. ", ex.Message);
            logger_.DebugFormat("IOFramework Stack Trace: {0}. ", ex.StackTrace);
            // Always throws after logging, so a call never returns normally.
            throw ex;
        }

        /// <summary>
        /// Packs bautRate into bits 15-14, minorRev into 13-10, majorRev into 9-5 and the series
        /// into 4-0, masking wider values. Series letters count base 26 with 'A' as 0. Example:
        /// "B", 2, 1, 1 gives 0x4000|0x0400|0x0040|1 = 0x4441.
        /// </summary>
        public static UInt16 GenerateSeriesRevisionWord(String seriesStr, Byte majorRev, Byte minorRev, Byte bautRate)
        {
            UInt16 ret = 0;
            ret |= (UInt16)((bautRate << 14) & 0xc000);
            ret |= (UInt16)((minorRev << 10) & 0x3c00);
            ret |= (UInt16)((majorRev << 5) & 0x03e0);

            Char[] chs = seriesStr.ToCharArray();
            UInt16 serRev = 0;
            for (Int32 i = 0; i < chs.Length; i++)
            {
                Byte charValue = (Byte)(chs[i]);
                serRev = (UInt16)((UInt16)(serRev * 26) + (UInt16)(charValue - 0x41));
            }

            ret |= (UInt16)((serRev) & 0x001f);
            return ret;
        }

        public static void ParseSeriesRevisionWord(UInt16 seriesRev,
            out String seriesStr, out Byte majorRev, out Byte minorRev, out Byte bautRate)
        {
            seriesStr = String.Empty;
            majorRev = 0x00;
            minorRev = 0x00;
            bautRate = 0x00;

            // The value is at most 31, so it yields one letter, or two for 26 to 31 ("BA" to
            // "BF"); 0x4441 decodes to "B", 2, 1, 1.
            Byte serRev = (Byte)(seriesRev & 0x001f);
            Byte serCh = (Byte)(serRev % 26);
            do
            {
                seriesStr = String.Format("{0}{1}", (Char)(serCh + 0x41), seriesStr);
                serRev /= 26;
                serCh = (Byte)(serRev % 26);
            }
            while (serRev > 0);

            majorRev = (Byte)((seriesRev >> 5) & 0x001f);
            minorRev = (Byte)((seriesRev >> 10) & 0x000f);
            bautRate = (Byte)((seriesRev >> 14) & 0x0003);
        }

        public static UInt16 GenerateRevisionValue(UInt16 preVaue, UInt16 postValue)
        {
            // Example: 2 and 5 give 0x0205; a postValue above 255 carries into the major byte.
            return (UInt16)((UInt16)(preVaue * FormatRevScale) + postValue);
        }

        public static String GetRevisionValue(UInt16 value)
        {
            UInt16 a = (UInt16)(value / FormatRevScale);
            UInt16 b = (UInt16)(value % FormatRevScale);
            // Example: 0x0205 gives "2.005", with the minor part padded to three digits.
            return string.Format("{0:D}.{1:D3}", a, b);
        }

        public static String GetMajorRevsionValue(UInt16 value)
        {
            String ret = ((UInt16)(value / FormatRevScale)).ToString();
            return ret;
        }

        /// <summary>
        /// Returns the first module flagged as default revision as is, or else a clone of the one
        /// CompareTo ranks highest; gives null for a null or empty list. newestRev starts null, so
        /// the first module is taken only if it compares above null.
        /// </summary>
        public static IIOModule FindSingleModule(IEnumerable<IIOModule> ioModuleList)
        {
            if (ioModuleList == null) { return null; }
            IIOModule newestRev = null;
            foreach (IIOModule mod in ioModuleList)
            {
                if (mod.IsDefaultRevision)
                {
                    return mod;
                }
                if (mod.CompareTo(newestRev) > 0)
                {
                    newestRev = mod;
                }
            }
            if (newestRev == null) { return null; }
            return newestRev.Clone();
        }
    }
}

/*
 * Builds short hex identifiers from a fresh GUID and the current time.
 */
using System;
using ZalveLia.Acf.VsxBase.Utility;

namespace TORLELIX.Utility
{
  public class UniqueIDGenerator
  {
    public static string GenerateId()
    {
      // Multiplies each GUID byte plus one, so a zero byte never zeroes the product, then
      // subtracts the current tick count.
      long product = 1L;
      foreach (byte guidByte in Guid.NewGuid().ToByteArray())
      {
        product *= (long)(guidByte + 1);
      }
      return $"{product - DateTime.Now.Ticks:x}";
    }

        /// <summary>
        /// Return the Application Code
        /// </summary>
        public static ushort GenerateApplicationCode()
        {
            ushort nextApplicationCode = 0;

            return nextApplicationCode;
        }
    }
}

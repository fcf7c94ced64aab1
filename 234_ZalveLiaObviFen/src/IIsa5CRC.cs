/*
 * Exposes a CRC value and a method that builds its source text.
 */
namespace ZalveLia.ObviFen
{
   public interface IIsa5CRC
   {
     int CRC { get; }

     string MakeCRCSource();

   }
}

/*
 * Conversion direction; InputOutput's value 3 equals Input plus Output.
 */
namespace ZalveLia.ObviFen
{
   public enum Isa5ConversionDirection
   {
      NoConversion = 0,
      Input = 1,
      Output = 2,
      InputOutput = 3
   }
}

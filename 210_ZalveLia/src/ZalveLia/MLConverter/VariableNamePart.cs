/*
 * Enumerates the parts a variable name can be split into, with None meaning no part.
 */
namespace ZalveLia.MLConverter
{
   public enum VariableNamePart
   {
      None,
      FileIndicator,
      FileType,
      FileNumber,
      FileDelimiter,
      WordNumber,
      StructDelimiter,
      StructMember,
      BitDelimiter,
      BitNumber,
      SlotNumber
   }
}

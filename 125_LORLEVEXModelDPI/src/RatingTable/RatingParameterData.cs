/*
 * Immutable record of one parameter's number with its minimum, maximum and default values,
 * compared and hashed by all four.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
   public class RatingParameterData
   {
      public uint ParameterNumber { get; private set; }

      public int MinValue { get; private set; }

      public int MaxValue { get; private set; }

      public int DefaultValue { get; private set; }

      /// <summary>
      /// Values are stored as given, so keeping min, max and dflt in a sensible order is up to the
      /// caller.
      /// </summary>
      public RatingParameterData(uint number, int min, int max, int dflt)
      {
         ParameterNumber = number;
         MinValue = min;
         MaxValue = max;
         DefaultValue = dflt;
      }

      public override bool Equals(object obj)
      {
         var other = obj as RatingParameterData;

         if (other.IsNull())
         {
            return false;
         }

         // Two instances with the same four values are equal, for example number 5 with range 0 to
         // 100 and default 50.
         return ParameterNumber == other.ParameterNumber 
            && MinValue == other.MinValue 
            && MaxValue == other.MaxValue
            && DefaultValue == other.DefaultValue;
      }

      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(ParameterNumber,
                                             MinValue,
                                             MaxValue,
                                             DefaultValue);
      }
   }
}

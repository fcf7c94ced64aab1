using System;

namespace ZalveLia.Setup.Utility.IsaSystem.Convert
{
    /// <summary>
    /// Utility class for conversions
    /// </summary>
    public static class IsaConvert
    {
        #region Convert to Int32
        /// <summary>
        /// Tries the convert to int32 and return result.
        /// </summary>
        /// <param name="valueToConvert">The value to convert.</param>
        /// <returns>The converted value, clamped to the Int32 range.</returns>
        public static int TryConvertToInt32(float valueToConvert)
        {
            int result = 0;
            try
            {
                // The check uses >= because Int32.MaxValue rounds up to 2147483648 as a float, so
                // an equal float is already out of range. NaN fails both tests and reaches
                // Convert, which throws OverflowException.
                if(valueToConvert >= Int32.MaxValue)
                {
                    result = Int32.MaxValue;
                }
                else if (valueToConvert < Int32.MinValue)
                {
                    result = Int32.MinValue;
                }
                else
                {
              
                    // Convert rounds half to even: 2.5 gives 2 and 3.5 gives 4.
                    result = System.Convert.ToInt32(valueToConvert);
                }

            }
            catch (OverflowException)
            {
                // Both handlers rethrow, so every exception reaches the caller unchanged.
                throw;
            }
            catch(Exception)
            {
                throw;
            }
            

            return result;

        }
        #endregion
    }
}

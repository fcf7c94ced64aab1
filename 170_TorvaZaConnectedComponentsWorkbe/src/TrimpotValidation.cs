using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel 
{
    /// <summary>
    /// This class takes care of validating metadata related to IO tag in trimpot tag
    /// </summary>
    public static class TrimpotValidation
    {
        /// <summary>
        /// Validate trimpot lower limit to be in allowed range
        /// </summary>
        /// <param name="lowerLimit">lower limit value</param>
        /// <param name="errorMessage">error message to display when lower limit is out of range</param>
        /// <returns>return true in case of validation result is successfully and vice versa</returns>
        public static bool ValidateLowerLimit(ushort lowerLimit, out string errorMessage)
        {
            // Starts as success with an empty message. The message is filled only when the check
            // fails.
            errorMessage = string.Empty;
            bool validationResult = true;
            // Bounds are inclusive. Element 0 of LowerLimit is the minimum and element 1 is the
            // maximum.
            if (!ValidateRange(lowerLimit, PPICDConstants.LowerLimit[0], PPICDConstants.LowerLimit[1]))
            {
                validationResult = false;
                // The resource string takes the minimum as {0} and the maximum as {1}.
                errorMessage = string.Format(DataAndMetadataRes.TrimpotLowerLimitOutRangeMessage,
                                             PPICDConstants.LowerLimit[0],
                                             PPICDConstants.LowerLimit[1]);
            }
            return validationResult;
        }
        /// <summary>
        /// Validate trimpot upper limit to be in allowed range
        /// </summary>
        /// <param name="upperLimit">upper limit value</param>
        /// <param name="errorMessage">error message to display when upper limit is out of range</param>
        /// <returns>return true in case of validation result is successfully and vice versa</returns>
        public static bool ValidateUpperLimit(ushort upperLimit, out string errorMessage)
        {
            errorMessage = string.Empty;
            bool validationResult = true;
            // Same inclusive check as the lower limit, but against the UpperLimit pair.
            if (!ValidateRange(upperLimit, PPICDConstants.UpperLimit[0], PPICDConstants.UpperLimit[1]))
            {
                validationResult = false;
                errorMessage = string.Format(DataAndMetadataRes.TrimpotUpperLimitOutRangeMessage,
                                             PPICDConstants.UpperLimit[0],
                                             PPICDConstants.UpperLimit[1]);
            }
            return validationResult;
        }

        /// <summary>
        /// Validate trimpot limits (Lower limit and Upper Limit) before writing datas to the device
        /// </summary>
        /// <param name="lowerLimit">lower limit value</param>
        /// <param name="upperLimit">upper limit value</param>
        /// <param name="verifyLower">verifyLower flag to to get affect message</param>
        /// <param name="errorMessage">error message to display when Validation result is failed</param>
        /// <returns>return true when Validation result is successfully and vice versa</returns>
        public static bool ValidateLimitsMixture(ushort lowerLimit, ushort upperLimit, bool verifyLower, out string errorMessage)
        {
            errorMessage = string.Empty;
            bool validationResult = true;
            // Only checks the order of the two limits, not their ranges. Equal limits pass, for
            // example 100 and 100.
            if(lowerLimit > upperLimit)
            {
                // verifyLower chooses which field the message blames. When false, the upper limit
                // is reported as too low. When true, the lower limit is reported as too high.
                if (!verifyLower)
                {
                    errorMessage = DataAndMetadataRes.TrimpotUpperLimitUnderLowerLimit;
                }
                else
                {
                    errorMessage = DataAndMetadataRes.TrimpotLowerLimitExceedUpperLimit;
                }
                validationResult = false;
            }
            return validationResult;
        }

        /// <summary>
        /// Validate trimpot value at run time
        /// </summary>
        /// <param name="trimpotValue">current trimpot value</param>
        /// <param name="errorMessage">error message to display when trimpotvalue out of range</param>
        /// <returns>return true when validation result is successfully and vice versa</returns>
        public static bool ValidateTrimPotValue(ushort trimpotValue, out string errorMessage)
        {
            errorMessage = string.Empty;
            bool validationResult = true;
            // Inclusive range taken from the TrimPotValue pair, independent of the configured
            // lower and upper limits.
            if (!ValidateRange(trimpotValue, PPICDConstants.TrimPotValue[0], PPICDConstants.TrimPotValue[1]))
            {
                validationResult = false;
                errorMessage = string.Format(DataAndMetadataRes.TrimpotValueOutrangeMessage,
                                             PPICDConstants.TrimPotValue[0],
                                             PPICDConstants.TrimPotValue[1]);
            }
            return validationResult;
        }

        /// <summary>
        /// Validate Range
        /// </summary>
        /// <param name="memberValue">Value of the member</param>
        /// <param name="minValue">Min value of the range</param>
        /// <param name="maxValue">Max value of the range</param>
        /// <returns>return true when validation result is successfully and vice versa</returns>
        private static bool ValidateRange(ushort memberValue, ushort minValue, ushort maxValue)
        {
            // Both ends count as valid. With min 0 and max 255, both 0 and 255 pass and 256 fails.
            return memberValue >= minValue && memberValue <= maxValue;
        }
    }
}

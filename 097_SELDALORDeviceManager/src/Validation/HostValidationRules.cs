using LORLEVEX.Utilities;

namespace SELDALOR.DeviceManager.Validation
{
    /// <summary>Helper class for validating catalog data.</summary>
    public static class HostValidationRules
    {
        #region Validation Method: IsNotNameValid
        /// <summary>
        /// <para>If name is invalid, returns false, provides Error message in Result Object</para>
        /// </summary>
        /// <param name="value"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool IsNameValidOnApply(string value, out object error)
        {
            // Validate string
            if (value.IsNullOrWhiteSpace())
            {
                // Null, empty and whitespace-only values all fail here, with the empty-name
                // message.
                error = new Result(
                    "log text",
                    Resources.Validation_Header_Name,
                    SELDALOR.DeviceManager.Resources.Validation_Message_Name_IsEmpty);
                return false;
            }


            // Return
            error = null;
            // Any non-blank value passes; no character or uniqueness check is made.
            return true;
        }

        #endregion Validation Method: IsNotNameValid
    }
}

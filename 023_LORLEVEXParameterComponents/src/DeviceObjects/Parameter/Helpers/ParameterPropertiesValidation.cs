/*
 * Checks a typed number against a range and returns either the supplied error or success.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Helpers
{
    public static class ParameterPropertiesValidation
    {
        /// <summary>
        /// Text that doesn't parse as a double passes. A value above max always fails, but one
        /// below min fails only when isEditing is false. With max 100 and min 10, "5" passes while
        /// editing and fails afterwards.
        /// </summary>
        public static Result MinMaxValidation(string stringToValidate, double max, double min, bool isEditing, Result errorMessage)
        {
            //parameter data type checking to minmax
            double interVal;
            if (Double.TryParse(stringToValidate, out interVal))
            {
                if (interVal > max || (!isEditing && interVal < min))
                {
                    return errorMessage;
                }
                else
                {
                    return Result.GetSuccessResult();
                }
            }
            return Result.GetSuccessResult();
        }

    }
}

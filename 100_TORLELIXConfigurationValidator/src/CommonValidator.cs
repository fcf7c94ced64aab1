/*
 * Hands validation to the data type's own Validate method and returns its message unchanged.
 */
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ConfigurationValidator
{
    internal static class CommonValidator
    {
        public static string Validate(ICIPDataType dataType)
        {
            string errorMessage = null;

            {
                errorMessage = dataType.Validate();
            }

            return errorMessage;
        }
    }
}

using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
   /// <summary>
   /// Interface for safety function block validation
   /// </summary>
   public interface IFBInstanceValidator
   {
      /// <summary>
      /// Validates the Safety function block
      /// </summary>
      /// <param name="sfParams">The safety function params</param>
      /// <param name="instanceID">The instance ID</param>
      /// <returns>Returns the validation error list</returns>
      List<ValidationError> Validate(SafetyFunctionParams sfParams, byte instanceID);
   }
}

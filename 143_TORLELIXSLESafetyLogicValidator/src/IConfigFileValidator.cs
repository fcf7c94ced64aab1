using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
   /// <summary>
   /// Validator interface
   /// </summary>
   public interface IConfigFileValidator
   {
      /// <summary>
      /// Validate the FB addition/Removal.
      /// </summary>
      /// <returns>Returns the validation list</returns>
      List<ValidationError> Validate();
   }
}

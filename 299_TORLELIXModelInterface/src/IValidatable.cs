using System.Collections.Generic;
namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Implemented by objects whose content can be checked before save or download.
    /// </summary>
    public interface IValidatable
    {
        /// <summary>
        /// Validates target objects.
        /// </summary>
        /// <returns> List[IErrorTask].Count == 0: no validation errors.
        ///	  Otherwise: returns a list of IErrorTask.
        /// </returns>
        List<IErrorTask> Validate();
    }
}

/*
 * Cleans a project, configuration, resource or POU found by its file system path, applying the
 * given options and returning the collected clean results for that item.
 */
using System.Collections.Generic;

namespace ZalveLia.ObviFen
{
   public interface IIsa5Cleaner
   {
      #region Methods
      ICollection<Isa5CleanResult> CleanProject(string fileSystemPathOfProjectToClean, Isa5CleanOptions cleanOptions);
      ICollection< Isa5CleanResult> CleanConfiguration(string fileSystemPathOfConfigurationToClean, Isa5CleanOptions cleanOptions);
      ICollection<Isa5CleanResult> CleanResource(string fileSystemPathOfResourceToClean, Isa5CleanOptions cleanOptions);
      ICollection<Isa5CleanResult> CleanPou(string fileSystemPathOfPouToClean, Isa5CleanOptions cleanOptions); 
      #endregion
   }
}

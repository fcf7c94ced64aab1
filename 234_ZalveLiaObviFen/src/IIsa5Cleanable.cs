/*
 * Cleans an element by given options, optionally adding results to a caller-supplied collection.
 */
using System.Collections.Generic;

namespace ZalveLia.ObviFen
{
   public interface IIsa5Cleanable
   {
      #region methods
      void Clean(Isa5CleanOptions cleanOptions, ICollection<Isa5CleanResult> cleanResults = null );
      #endregion
   }
}

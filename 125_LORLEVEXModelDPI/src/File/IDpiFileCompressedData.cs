using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.IO;

namespace LORLEVEX.Model.DPI.File
{
   /// <summary>
   /// Compressed file data as a read-only stream.
   /// </summary>
   public interface IDpiFileCompressedData : IChangingData<ReadOnlyStream>
   {
     /// <summary>
     /// Get the owning Data Item
     /// </summary>
     IDpiFileItem Owner { get; }

     /// <summary>
     /// Get the Module Data Manager
     /// </summary>
     IDpiFileClass Manager { get; }
   }
}

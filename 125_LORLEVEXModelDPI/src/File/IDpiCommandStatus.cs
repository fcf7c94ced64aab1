using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.File
{
   /// <summary>
   /// Live command status of one file item.
   /// </summary>
   public interface IDpiCommandStatus : IChangingData<FileCommandStatus>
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

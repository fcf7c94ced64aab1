/*
 * The DPI file module: definition data plus one file item per FileInstance, looked up by instance
 * in a read-only dictionary.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LORLEVEX.Model.DPI.File
{
   [Guid("30668737-D9D1-45B5-BF19-822A150ECCEC")]
   public interface IDpiFileClass : IDpiModuleData, IStdDriveModuleData
   {
      FileDefinitionData DefinitionData
      {
         get;
         set;
      }

      IReadOnlyDictionary<FileInstance, IDpiFileItem> FileItems
      {
         get;
      }
   }
}

/*
 * Declares the DPI file enums: file instances, support flags, and the write command and command
 * status codes used by a file item.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System.IO;

namespace LORLEVEX.Model.DPI.File
{
   public enum FileInstance : int
   {
      PeripheralFRT =  1,
      ForensicData  =  2,
   }

   [Flags]
   public enum FileSupportBits :  UInt64
   {
      None =              0x0000000000000000,
   }

   [Flags]
   public enum FileItemSupportBits : UInt64
   {
      /// <summary>
      /// Stream is 0, so HasFlag(Stream) is true for every value; test for it by equality instead.
      /// </summary>
      Stream              = 0x0000000000000000,
   }

   public enum FileWriteCommand : Byte
   {
      Stop                 = 0,
      Gather               = 1,
   }

   public enum FileCommandStatus : Byte
   {
      Neutral              = 0,      // Request to stop
      Processing           = 1,      // executing
      Completed            = 2,      // last command completed
   }
}

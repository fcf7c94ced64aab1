/*
 * One file on the device, with its write command, command status, compressed data and parser.
 * GatherAndReadData takes a TaskToken and returns the file content as a Stream wrapped in a
 * Response.
 */
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.File
{
   public interface IDpiFileItem
   {
      FileParser FileParser
      {
         get;
      }

      IDpiFileClass Manager 
      { 
         get; 
      }

      UInt16 Instance
      {
         get;
      }

      IDpiCommandStatus CommandStatus
      {
         get;
      }

      IDpiWriteCommand WriteCommand
      {
         get;
      }

      IDpiFileCompressedData FileCompressedData
      {
         get;
      }

      Response<System.IO.Stream> GatherAndReadData(TaskToken token);
   }
}
